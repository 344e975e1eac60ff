/*
 * Plays a short award sequence when a new cyber cafe level is reached. Open resets the texts,
 * picks the trophy sprite for the current level and starts CoShow. CoShow scales the trophy in,
 * names the cafe after 0.8 seconds, and after another second lets the player close the panel.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DDCyberCafeGetPanel : DDPopUpPanel
{
    public static DDCyberCafeGetPanel Instance;

    [SerializeField] private Image m_trophyIcon;
    [SerializeField] private Sprite[] m_trophyList;
    [SerializeField] private iTween.EaseType m_appearEaseType;
    [SerializeField] private float m_appearTime;
    [SerializeField] private float m_appearDelayTime;
    [SerializeField] private GameObject m_closeButton;
    [SerializeField] private Text m_titleText;
    [SerializeField] private Text m_descText;
    [SerializeField] private Text m_closeButtonText;
    [SerializeField] private float m_appearStartScale;
    [SerializeField] private float m_appearEndScale;

    [SerializeField] private AudioClip m_successFx;
    [SerializeField] private AudioClip m_crowdCheersFx;

    // ===============================================
    // Unity Methods
    // ===============================================
    protected new void Awake()
    {
        base.Awake();
        Instance = this;
    }

    // ===============================================
    // Public Methods
    // ===============================================
    public override void Open()
    {
        base.Open();
        // Escape and the close button stay off until CoShow finishes its waits.
        m_isEscapable = false;
        m_closeButton.SetActive(false);

        m_titleText.text = string.Empty;
        m_descText.text = string.Empty;

        // m_trophyList needs an entry for every cafe level value, because the level indexes it
        // directly.
        m_trophyIcon.sprite = m_trophyList[(int)DDPlayerData.CurrentCyberCafeLevel];

        StartCoroutine(CoShow());
    }

    IEnumerator CoShow()
    {
        m_titleText.text = DDLocalizationManager.GetText("CyberCafeGetPanel.Title");
        DDSoundManager.Instance.PlayFx(m_successFx);

        // Stopping any running tween first keeps a reopened panel from stacking scale animations.
        iTween.Stop(m_trophyIcon.gameObject);
        m_trophyIcon.transform.localScale = Vector3.one * m_appearStartScale;
        iTween.ScaleTo(m_trophyIcon.gameObject, iTween.Hash("scale", Vector3.one * m_appearEndScale, "islocal", true, "easetype", m_appearEaseType, "time", m_appearTime));

        yield return new WaitForSeconds(0.8f);

        // The cafe name key pads the level to two digits: level 3 gives
        // CyberCafe.CyberCafe03.Name.
        m_descText.text = string.Format(DDLocalizationManager.GetText("CyberCafeGetPanel.Desc"), DDLocalizationManager.GetText("CyberCafe.CyberCafe" + ((int)DDPlayerData.CurrentCyberCafeLevel).ToString().PadLeft(2, '0') + ".Name"));
        DDSoundManager.Instance.PlayFx(m_crowdCheersFx);

        yield return new WaitForSeconds(1f);
        m_isEscapable = true;
        m_closeButton.SetActive(true);

        yield return null;
    }
}
