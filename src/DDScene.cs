/*
 * Base scene controller. Awake publishes the instance as CurrentScene, and Update sends the Escape
 * key to the popup manager, falling back to an exit prompt. A scene change first locks input with
 * the loading panel, then loads. The timed change waits for the shutter to close, while the
 * immediate one loads at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class DDScene : MonoBehaviour
{
    public static DDScene CurrentScene = null;

    protected void Awake()
    {
        CurrentScene = this;

        // Resets the time scale so the new scene runs at normal speed, whatever the previous scene
        // left.
        Time.timeScale = 1.0f;
    }

    protected void Start()
    {

    }

    protected void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // If Back returns false, no popup handled the key, and only then is exit asked.
            if (DDPopUpPanelManager.Instance.Back() == false)
            {
                AskExit();
            }
        }
    }

    protected void OnDestroy()
    {
        ReleaseAllPools();
    }

    protected virtual void ReleaseAllPools()
    {
    }

    public virtual void RefreshAll()
    {
        RefreshAllUI();
    }

    public virtual void RefreshAllUI()
    {
    }

    protected virtual void AskExit()
    {
        // The quit panel opens only when no popup is stacked.
        if (DDPopUpPanelManager.Instance.PanelStackCount == 0 &&
            DDQuitPanel.Instance != null)
        {
            DDQuitPanel.Instance.Open();
        }
    }

    public void ChangeScene(string sceneName)
    {
        StartCoroutine(CoChangeScene(sceneName));
    }

    IEnumerator CoChangeScene(string sceneName)
    {
        if (DDLoadingLockPanel.Instance != null)
        {
            DDLoadingLockPanel.Instance.Activate();
        }

        if (DDShutterPanel.Instance != null)
        {
            // Waits for the shutter coroutine to finish, so the load happens behind the closed
            // shutter.
            yield return StartCoroutine(DDShutterPanel.Instance.CoCloseShutter());
        }

        SceneManager.LoadScene(sceneName);
    }

    public void ChangeScneneImmediately(string sceneName)
    {
        if (DDLoadingLockPanel.Instance != null)
        {
            DDLoadingLockPanel.Instance.Activate();
        }

        SceneManager.LoadScene(sceneName);
    }

    public void RestartScene()
    {
        if (DDLoadingLockPanel.Instance != null)
        {
            DDLoadingLockPanel.Instance.Activate();
        }

        ChangeScene(Application.loadedLevelName);
    }

    public virtual Vector3 GetPlayerHeroPosition()
    {
        return Vector3.zero;
    }
}
