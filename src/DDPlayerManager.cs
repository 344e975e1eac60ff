using UnityEngine;

/// <summary>
/// Knows whether the intro was already played; the loading scene goes to MainScene when it was,
/// else to IntroScene (which has no code in this project).
/// </summary>
public class DDPlayerManager : MonoBehaviour
{
    public static DDPlayerManager Instance;

    // IntroScene 이 저장하는 플래그
    private const string IntroPlayedKey = "IntroPlayed";

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// True when the intro was played (saved flag) or DDGameManager skips it for tests.
    /// </summary>
    public bool IsIntroAleadyPlayed()
    {
        return DDGameManager.Instance.m_skipIntroSceneForTest || PlayerPrefs.GetInt(IntroPlayedKey, 0) == 1;
    }
}
