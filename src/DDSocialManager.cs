using UnityEngine;

/// <summary>
/// Sign-in through the platform's social API. There is no sign-out in that API, so LogOut only
/// forgets the user here.
/// </summary>
public class DDSocialManager : MonoBehaviour
{
    public static DDSocialManager Instance;

    private bool m_isLoggedIn = false;
    public bool IsLoggedIn { get { return m_isLoggedIn; } }

    private string m_userId = string.Empty;
    public string UserId { get { return m_userId; } }

    void Awake()
    {
        Instance = this;
    }

    public void LogIn()
    {
        Social.localUser.Authenticate(success =>
        {
            m_isLoggedIn = success;
            m_userId = success ? Social.localUser.id : string.Empty;
        });
    }

    public void LogOut()
    {
        m_isLoggedIn = false;
        m_userId = string.Empty;
    }
}
