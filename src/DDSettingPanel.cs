/*
 * A settings popup that fills its localized labels, account ID line, logout button state and sound
 * toggle sprites from singleton managers each time it opens or a sound setting changes. Its public
 * click handlers act through those managers: they flip volume levels and save them, open the
 * coupon or screen saver panel, open an external link, send contact mail, log out, and guard
 * server save and load behind login, account and daily-count checks. Where a confirmation is
 * needed, a dialog is taken from the dialog manager and its confirm callback performs the action
 * and then closes that dialog. Most handlers close this panel right after acting or opening a
 * dialog.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class DDSettingPanel : DDPopUpPanel
{
    /// <summary>
    /// Static handle typed as the base popup class; Awake assigns it, so the most recently awakened
    /// settings panel is the one it holds.
    /// </summary>
    public static DDPopUpPanel Instance;

    [SerializeField]
    private Text m_versionText;
    [SerializeField]
    private Text m_contactUsButtonText;
    [SerializeField]
    private Text m_couponButtonText;
    [SerializeField]
    private Text m_cafeButtonText;
    [SerializeField]
    private Text m_cafeNoticeText;
    [SerializeField]
    private Text m_deleteWarningText;
    [SerializeField]
    private Text m_screenSaverNoticeText;
    [SerializeField]
    private Text m_idText;
    [SerializeField]
    private Text m_emailText;
    [SerializeField]
    private Button m_couponButton;
    [SerializeField]
    private Button m_logoutButton;
    [SerializeField]
    private Image m_bgmToggleButton;
    [SerializeField]
    private Image m_fxToggleButton;
    [SerializeField]
    private Sprite m_bgmOnSprite;
    [SerializeField]
    private Sprite m_bgmOffSprite;
    [SerializeField]
    private Sprite m_fxOnSprite;
    [SerializeField]
    private Sprite m_fxOffSprite;

    private bool m_burnInFilterMode = false;
    private float m_remainCloudButtonDisableTime;

    /// <summary>
    /// Runs the base popup setup before registering this panel in the static handle.
    /// </summary>
    protected new void Awake()
    {
        base.Awake();
        Instance = this;
    }

    public override void Open()
    {
        base.Open();
        RefreshAll();
    }

    /// <summary>
    /// Rewrites every label from localization keys on each call, so text follows the current
    /// language and login state. Open calls it, and both sound toggle handlers call it again to
    /// update the sprites.
    /// </summary>
    public override void RefreshAll()
    {
        base.RefreshAll();
        m_versionText.text = DDLocalizationManager.GetText("Common.Ver") + DDGameManager.Instance.ShowingMarketVersion;
        m_contactUsButtonText.text = DDLocalizationManager.GetText("SettingPanel.ContactUs");
        m_couponButtonText.text = DDLocalizationManager.GetText("SettingPanel.InputCoupon");
        m_cafeButtonText.text = DDLocalizationManager.GetText("SettingPanel.VisitCafe");
        m_deleteWarningText.text = DDLocalizationManager.GetText("SettingPanel.DeleteWarning");
        m_cafeNoticeText.text = DDLocalizationManager.GetText("SettingPanel.CafeNotice");

        if (DDSocialManager.Instance.IsLoggedIn)
        {
            m_idText.text = "ID : " + DDSocialManager.Instance.UserId;
        }
        else
        {
            m_idText.text = string.Empty;
        }

        // Logout is disabled when no one is logged in; the logout handler also checks login state
        // on its own.
        if (DDSocialManager.Instance.IsLoggedIn)
        {
            m_logoutButton.interactable = true;
        }
        else
        {
            m_logoutButton.interactable = false;
        }

        // The sprite shows only on or off: any level above zero counts as on, and a level of zero
        // or below counts as off.
        if (DDSoundManager.Instance.BGMVolumeLevel > 0)
        {
            m_bgmToggleButton.sprite = m_bgmOnSprite;
        }
        else
        {
            m_bgmToggleButton.sprite = m_bgmOffSprite;
        }

        if (DDSoundManager.Instance.FXVolumeLevel > 0)
        {
            m_fxToggleButton.sprite = m_fxOnSprite;
        }
        else
        {
            m_fxToggleButton.sprite = m_fxOffSprite;
        }
    }

    /// <summary>
    /// The coupon panel opens before this panel closes.
    /// </summary>
    public void OnCouponButtonClicked()
    {
        DDCouponPanel.Instance.Open();
        Close();
    }

    public void OnCafeButtonClicked()
    {
        Application.OpenURL(DDGameManager.Instance.CafeAddress);
        Close();
    }

    /// <summary>
    /// Toggles between zero and the maximum level, so a partial level becomes zero on the first
    /// press and the maximum on the next. Saving before refreshing keeps the stored levels and the
    /// sprite in step.
    /// </summary>
    public void OnBgmToggleButtonClicked()
    {
        if (DDSoundManager.Instance.BGMVolumeLevel > 0)
        {
            DDSoundManager.Instance.BGMVolumeLevel = 0;
        }
        else
        {
            DDSoundManager.Instance.BGMVolumeLevel = DDSoundManager.MaxVolumeLevel;
        }
        DDSoundManager.Instance.SaveVolumeLevels();
        RefreshAll();
    }

    public void OnFxToggleButtonClicked()
    {
        if (DDSoundManager.Instance.FXVolumeLevel > 0)
        {
            DDSoundManager.Instance.FXVolumeLevel = 0;
        }
        else
        {
            DDSoundManager.Instance.FXVolumeLevel = DDSoundManager.MaxVolumeLevel;
        }
        DDSoundManager.Instance.SaveVolumeLevels();
        RefreshAll();
    }

    /// <summary>
    /// Activates the screen saver panel, then closes this panel.
    /// </summary>
    public void OnScreenSaverButtonClicked()
    {
        DDScreenSaverPanel.Instance.Activate();
        Close();
    }

    /// <summary>
    /// When no one is logged in nothing happens and the panel stays open.
    /// </summary>
    public void OnLogoutButtonClicked()
    {
        if (DDSocialManager.Instance.IsLoggedIn)
        {
            DDSocialManager.Instance.LogOut();
            Close();
        }
    }

    /// <summary>
    /// When logged in, the mail body is the localized template with the user ID filled in. When
    /// not, a login-needed dialog appears whose confirm action starts login and closes that dialog.
    /// In both cases the settings panel closes.
    /// </summary>
    public void OnContactUsButtonClicked()
    {
        if (DDSocialManager.Instance.IsLoggedIn)
        {
            DDMailManager.SendMail(DDGameManager.Instance.ContactEmailAddress, "[" + DDLocalizationManager.GetText("AppName") + "]", string.Format(DDLocalizationManager.GetText("SettingPanel.ContactMailBody"), DDSocialManager.Instance.UserId));
            Close();
        }
        else
        {
            var dialog = DDDialogManager.Instance.GetDialog();
            dialog.Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.LoginNeeded"), DDLocalizationManager.GetText("Common.DoSocialLogin"),
                () =>
                {
                    DDSocialManager.Instance.LogIn();
                    dialog.Close();
                }, DDLocalizationManager.GetText("Common.Cancel"), null, true);
            Close();
        }
    }

    /// <summary>
    /// Checks run in order. An empty user ID shows an invalid-account dialog and leaves this panel
    /// open. A stored account that is non-empty and differs from the logged-in ID shows a dialog
    /// offering an account-transfer mail that names both IDs. Otherwise the user is asked to
    /// confirm the server save. Not being logged in at all shows the login-needed dialog.
    /// </summary>
    public void OnSaveToServerButtonClicked()
    {
        if (DDSocialManager.Instance.IsLoggedIn)
        {
            // The stored account is compared with the logged-in ID after casting that ID to an
            // obscured string, and an empty stored account skips the mismatch branch, so it goes
            // on to the save confirmation.
            if (string.IsNullOrEmpty(DDSocialManager.Instance.UserId))
            {
                DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.InvalidAccount"), DDLocalizationManager.GetText("Common.OK"), null, true);
            }
            else if (!string.IsNullOrEmpty((string)DDPlayerData.UserAccount) && DDPlayerData.UserAccount != (ObscuredString)DDSocialManager.Instance.UserId)
            {
                var dialog = DDDialogManager.Instance.GetDialog();
                dialog.Open(string.Empty, string.Format(DDLocalizationManager.GetText("DialogPanel.DifferentAccount"), DDPlayerData.UserAccount, DDSocialManager.Instance.UserId), DDLocalizationManager.GetText("AccountTransfer.RequestAccountTransfer"),
                    () =>
                    {
                        DDMailManager.SendMail(DDGameManager.Instance.ContactEmailAddress, "[" + DDLocalizationManager.GetText("AppName") + "] " + DDLocalizationManager.GetText("AccountTransfer.MailTitle"), string.Format(DDLocalizationManager.GetText("AccountTransfer.RequestMailBody"), DDPlayerData.UserAccount, DDSocialManager.Instance.UserId));
                        dialog.Close();
                    }, DDLocalizationManager.GetText("Common.Cancel"), null, true);
                Close();
            }
            else
            {
                var dialog = DDDialogManager.Instance.GetDialog();
                dialog.Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.DoYouWantToServerSave"), DDLocalizationManager.GetText("Common.Yes"),
                    () =>
                    {
                        DDMainScene.Instance.SaveToServer();
                        dialog.Close();
                    }, DDLocalizationManager.GetText("Common.No"), null, true);
                Close();
            }
        }
        else
        {
            var dialog = DDDialogManager.Instance.GetDialog();
            dialog.Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.LoginNeeded"), DDLocalizationManager.GetText("Common.DoSocialLogin"),
                () =>
                {
                    DDSocialManager.Instance.LogIn();
                    dialog.Close();
                }, DDLocalizationManager.GetText("Common.Cancel"), null, true);
            Close();
        }
    }

    /// <summary>
    /// Same login and empty-ID checks as the save handler, followed by a daily limit on loads that
    /// is kept in player prefs.
    /// </summary>
    public void OnLoadFromServerButtonClicked()
    {
        if (DDSocialManager.Instance.IsLoggedIn)
        {
            if (string.IsNullOrEmpty(DDSocialManager.Instance.UserId))
            {
                DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.InvalidAccount"), DDLocalizationManager.GetText("Common.OK"), null, true);
            }
            else
            {
                // Both prefs keys fall back to defaults: a missing date reads as today in yyyyMMdd
                // form, and a missing count reads as 0, so a first load is always allowed.
                var lastServerLoadDateString = PlayerPrefs.GetString("LastServerLoadDate", System.DateTime.Now.ToString("yyyyMMdd"));
                var currentServerLoadCountInOneDay = PlayerPrefs.GetInt("LastServerLoadCountInOneDay", 0);
                // The limit applies only when the stored date is today. With a maximum of 3 and a
                // stored date of today with count 3, the count-over dialog appears. If the stored
                // date is yesterday with count 3, the request is allowed instead.
                if (lastServerLoadDateString == System.DateTime.Now.ToString("yyyyMMdd") && currentServerLoadCountInOneDay >= DDGameManager.Instance.MaxServerLoadCountInOneDay)
                {
                    DDDialogManager.Instance.GetDialog().Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.ServerLoadCountOver"), DDLocalizationManager.GetText("Common.OK"), null, true);
                }
                else
                {
                    // A stored date other than today resets the local count to 0 for the message.
                    // In the earlier example the dialog then shows 3 - 0 = 3 remaining out of 3.
                    if (lastServerLoadDateString != System.DateTime.Now.ToString("yyyyMMdd"))
                    {
                        currentServerLoadCountInOneDay = 0;
                    }
                    var dialog = DDDialogManager.Instance.GetDialog();
                    dialog.Open(string.Empty, string.Format(DDLocalizationManager.GetText("DialogPanel.DoYouWantToServerLoad"), DDGameManager.Instance.MaxServerLoadCountInOneDay - currentServerLoadCountInOneDay, DDGameManager.Instance.MaxServerLoadCountInOneDay), DDLocalizationManager.GetText("Common.Yes"),
                        () =>
                        {
                            DDMainScene.Instance.LoadFromServer();
                            dialog.Close();
                        }, DDLocalizationManager.GetText("Common.No"), null, true);
                }
                // Closes this panel whether the limit dialog or the confirmation was shown, but
                // not after the invalid-account dialog.
                Close();
            }
        }
        else
        {
            var dialog = DDDialogManager.Instance.GetDialog();
            dialog.Open(string.Empty, DDLocalizationManager.GetText("DialogPanel.LoginNeeded"), DDLocalizationManager.GetText("Common.DoSocialLogin"),
                () =>
                {
                    DDSocialManager.Instance.LogIn();
                    dialog.Close();
                }, DDLocalizationManager.GetText("Common.Cancel"), null, true);
            Close();
        }
    }
}
