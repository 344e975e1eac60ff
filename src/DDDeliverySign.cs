/*
 * Fade sign that carries a text: Show(string) runs the base pop and fade, then sets the message.
 */
using UnityEngine;
using UnityEngine.UI;

public class DDDeliverySign : DDFadeSign
{
    public static DDDeliverySign Instance = null;

    private Text m_text = null;

    protected new void Awake()
    {
        base.Awake();

        Instance = this;
        m_text = GetComponent<Text>();
    }

    public void Show(string text)
    {
        Show();
        m_text.text = text;
    }
}
