/*
 * Fades a set of UI images to cover or uncover the screen, either at once or over a duration. A
 * timed fade first reactivates the panel. A coroutine then snaps every image to its starting alpha
 * and cross-fades it to the target. Fading in ends by deactivating the GameObject, while fading
 * out leaves the covering images shown.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Fade 효과를 내는 UI Panel
/// </summary>
public class DDFadePanel : DDPopUpPanel
{
    public static DDFadePanel Instance = null;

    [SerializeField]
    protected Image[] m_fadeImageList = null;

    protected void Awake()
    {
        base.Awake();

        Instance = this;
    }

    protected void Start()
    {
        base.Start();
    }

    public void FadeInImmediately()
    {
        Close();

        if (m_fadeImageList != null)
        {
            for (int i = 0; i < m_fadeImageList.Length; ++i)
            {
                // A zero duration applies the alpha at once. The last argument makes the
                // cross-fade run on unscaled time.
                m_fadeImageList[i].CrossFadeAlpha(0.0f, 0.0f, true);
            }
        }
    }

    public void FadeOutImmediately()
    {
        Open();

        if (m_fadeImageList != null)
        {
            for (int i = 0; i < m_fadeImageList.Length; ++i)
            {
                m_fadeImageList[i].CrossFadeAlpha(1.0f, 0.0f, true);
            }
        }
    }

    public void FadeIn(float duration)
    {
        // Unity cannot start a coroutine on an inactive GameObject, so the panel is activated
        // first.
        Activate();
        StartCoroutine(CoFadeIn(duration));
    }

    public void FadeOut(float duration)
    {
        Activate();
        StartCoroutine(CoFadeOut(duration));
    }

    public IEnumerator CoFadeIn(float duration)
    {
        Open();

        if (m_fadeImageList != null)
        {
            for (int i = 0; i < m_fadeImageList.Length; ++i)
            {
                // Snapping to opaque first makes the fade start from full cover, even if the
                // images were already partly transparent.
                m_fadeImageList[i].CrossFadeAlpha(1.0f, 0.0f, true);
                m_fadeImageList[i].CrossFadeAlpha(0.0f, duration, true);
            }
        }

        yield return new WaitForSeconds(duration);
        // Fading in ends with the panel hidden, so it no longer covers the screen.
        gameObject.SetActive(false);
    }

    public IEnumerator CoFadeOut(float duration)
    {
        Open();

        if (m_fadeImageList != null)
        {
            for (int i = 0; i < m_fadeImageList.Length; ++i)
            {
                m_fadeImageList[i].CrossFadeAlpha(0.0f, 0.0f, true);
                m_fadeImageList[i].CrossFadeAlpha(1.0f, duration, true);
            }
        }

        yield return new WaitForSeconds(duration);
    }
}
