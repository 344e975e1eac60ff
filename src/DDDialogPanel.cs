/*
 * Shows a pop-up dialog in one of two modes: the overload taking a no message shows yes and no
 * buttons, and the other shows a single ok button. Each Open fills the labels, toggles which
 * buttons are active, clears all three callbacks before storing the new ones, and records the
 * auto-close flag. The click handlers disable their button, play a sound, run the stored callback
 * and then decide whether to Close.
 */
using UnityEngine;
using UnityEngine.UI;

public class DDDialogPanel : DDPopUpPanel
{
    #region Variables
    [SerializeField]
    private Text m_titleText;
    [SerializeField]
    private Text m_contentText;
    [SerializeField]
    private Button m_yesButton;
    [SerializeField]
    private Button m_noButton;
    [SerializeField]
    private Button m_okButton;
    [SerializeField]
    private Text m_yesText;
    [SerializeField]
    private Text m_noText;
    [SerializeField]
    private Text m_okText;

    [SerializeField]
    private AudioClip m_yesFx;
    [SerializeField]
    private AudioClip m_noFx;
    [SerializeField]
    private AudioClip m_okFx;

    /// <summary>
    /// Read by both the yes handler and the ok handler; the no handler closes regardless of it.
    /// </summary>
    private bool m_autoCloseWhenYes = false;

    private System.Action OnYes;
    private System.Action OnNo;
    private System.Action OnOk;
    #endregion

    #region Methods
    protected new void Awake()
    {
        base.Awake();
    }


    public void Open(string title, string content, string yesMsg, System.Action yesMethod, string noMsg, System.Action noMethod = null, bool autoCloseWhenYes = true)
    {
        base.Open();

        if (m_titleText != null) 
            m_titleText.text = title;

        // The content text and the buttons have no null check, unlike the labels, so they must be
        // assigned.
        m_contentText.text = content;

        if (m_yesText != null)
            m_yesText.text = yesMsg;

        if (m_noText != null)
            m_noText.text = noMsg;

        if(m_okText != null)
            m_okText.text = "";

        m_yesButton.gameObject.SetActive(true);
        m_noButton.gameObject.SetActive(true);
        m_okButton.gameObject.SetActive(false);

        m_yesButton.interactable = true;
        m_noButton.interactable = true;

        m_autoCloseWhenYes = autoCloseWhenYes;

        // Clearing first keeps a callback left from an earlier opening in the other mode from
        // firing.
        OnYes = null;
        OnNo = null;
        OnOk = null;

        OnYes = yesMethod;

        if (noMethod != null)
            OnNo = noMethod;
    }


    /// <summary>
    /// A call with four arguments can only reach this overload, since the yes/no overload has no
    /// default for noMsg.
    /// </summary>
    public void Open(string title, string content, string okMsg, System.Action okMethod = null, bool autoCloseWhenYes = true)
    {
        base.Open();

        if (m_titleText != null)
            m_titleText.text = title;

        m_contentText.text = content;

        if (m_yesText != null)
            m_yesText.text = "";

        if (m_noText != null)
            m_noText.text = "";

        if (m_okText != null)
            m_okText.text = okMsg;

        m_yesButton.gameObject.SetActive(false);
        m_noButton.gameObject.SetActive(false);
        m_okButton.gameObject.SetActive(true);

        m_okButton.interactable = true;

        m_autoCloseWhenYes = autoCloseWhenYes;

        OnYes = null;
        OnNo = null;
        OnOk = null;

        OnOk = okMethod;
    }


    /// <summary>
    /// The button is disabled before the callback runs, so it may reopen the dialog with new content
    /// (its Open sets new callbacks and the dialog then stays open); disabling blocks double clicks.
    /// </summary>
    public void OnYesButtonClicked()
    {
        // Delegate == compares target and method, so reopening with the same method still closes
        // the dialog. Reopening in ok mode nulls OnYes, so the dialog stays open.
        System.Action onYes = OnYes;

        m_yesButton.interactable = false;
        DDSoundManager.Instance.PlayFx(m_yesFx);

        if (OnYes != null)
            OnYes();

        if (m_autoCloseWhenYes && OnYes == onYes)
            Close();
    }

    public void OnNoButtonClicked()
    {
        if (OnNo != null)
            OnNo();

        // Here the callback runs before the button is disabled.
        m_noButton.interactable = false;
        DDSoundManager.Instance.PlayFx(m_noFx);

        Close();
    }

    public void OnOkButtonClicked()
    {
        if (OnOk != null)
            OnOk();

        m_okButton.interactable = false;
        DDSoundManager.Instance.PlayFx(m_okFx);

        if (m_autoCloseWhenYes)
            Close();

    }

    #endregion
}
