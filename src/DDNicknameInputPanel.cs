/*
 * Popup that asks for a nickname. Awake localizes its labels and sets the input field's length
 * limit and validation. The start button stores the entered name in DDPlayerData, refreshes the
 * hero panel and closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class DDNicknameInputPanel : DDPopUpPanel {

    public static DDNicknameInputPanel Instance;

    [SerializeField]
    Text m_titleText;

    [SerializeField]
    Text m_placeHolderText;

    [SerializeField]
    Text m_cautionText;

    [SerializeField]
    Text m_startButtonText;

    [SerializeField]
    InputField m_nickNameInputField;

    /// <summary>
    /// This is used as the InputField characterLimit, where 0 means no limit.
    /// </summary>
    [SerializeField]
    int m_maxNicknameLength;

    protected void Awake() {
        base.Awake();

        Instance = this;
        m_titleText.text = DDLocalizationManager.GetText("Dialog.NickName.Title");
        m_placeHolderText.text = DDLocalizationManager.GetText("Dialog.NickName.InputField");
        m_startButtonText.text = DDLocalizationManager.GetText("Dialog.NickName.Start");

        m_nickNameInputField.characterLimit = m_maxNicknameLength;
        // Unity's Name validation limits what can be typed, so only text it accepts can reach the
        // player data.
        m_nickNameInputField.characterValidation = InputField.CharacterValidation.Name;
    }

    public override void Open() {
        base.Open();
    }

    public void OnStartButtonClicked() {
        // An empty entry is ignored and the popup stays open until a name is entered.
        if (string.IsNullOrEmpty(m_nickNameInputField.text)) {
            return;
        }

        DDPlayerData.Nickname = m_nickNameInputField.text;
        // The hero panel is refreshed before closing so it shows the new nickname right away.
        DDHeroPanel.Instance.RefreshAll();
        Close();
    }
}
