/*
 * Panel that stays up until an addition question is answered. Each Activate poses a new sum. OK
 * closes the panel only on the correct total; any other answer replaces the question with a new
 * one.
 */
using UnityEngine;
using UnityEngine.UI;

public class DDAutoMouseQuestionPanel : DDPanel
{
    public static DDAutoMouseQuestionPanel Instance = null;

    private int m_answerValue = 0;

    [SerializeField]
    private Text m_questionText = null;
    [SerializeField]
    private InputField m_inputField = null;

    protected new void Awake()
    {
        base.Awake();

        Instance = this;

        m_inputField.contentType = InputField.ContentType.Alphanumeric;
    }

    public override void Activate()
    {
        base.Activate();

        MakeAQustion();
    }

    public void OnOkButtonClicked()
    {
        // An empty field is ignored and the question stays the same.
        if (string.IsNullOrEmpty(m_inputField.text) == true)
        {
            return;
        }

        int inputValue;
        if (int.TryParse(m_inputField.text, out inputValue) && inputValue == m_answerValue)
        {
            Deactivate();
        }
        else
        {
            MakeAQustion();
        }
    }

    private void MakeAQustion()
    {
        // Integer Random.Range excludes its upper bound, so each term is 1 to 98 and the answer is
        // 2 to 196.
        int firstValue = Random.Range(1, 99);
        int secondValue = Random.Range(1, 99);

        m_answerValue = firstValue + secondValue;
        m_questionText.text = firstValue + " + " + secondValue + " = ?";
        m_inputField.text = string.Empty;
    }
}
