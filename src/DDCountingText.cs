/*
 * Text that shows a number and can count toward a new value over time. SetValueText sets the value
 * at once. SetValueTextWithCounting starts CoCounting from the number currently displayed. Refresh
 * writes the value as a truncated integer, optionally with group separators.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Globalization;

public class DDCountingText : MonoBehaviour
{
    private Text m_text = null;

    private float m_startValue = 0;
    private float m_endValue = 0.0f;
    private float m_currentValue = 0.0f;
	[SerializeField]
	private bool m_isSkippable = false;
    [SerializeField]
    private bool m_useComma = false;
    private float m_countingTime = 0.0f;
    [SerializeField]
    private float m_defaultCountingTime = 1.0f;

	private void Awake()
	{
		m_text = GetComponent<Text>();
	}

    public void SetValueText(float value)
    {
        m_text.text = value.ToString();
        m_currentValue = value;
        Refresh();
    }

    public void SetValueTextWithCounting(float targetValue, float time = 0)
    {
		StopAllCoroutines();

        // The start value is parsed from the shown text, so that text must hold a number;
        // NumberStyles.Number accepts the separators the comma format writes.
        m_startValue = float.Parse(m_text.text, NumberStyles.Number);
        m_endValue = targetValue;

        // A time of zero falls back to the default counting time.
        if (time != 0)
        {
            m_countingTime = time;
        }
        else
        {
            m_countingTime = m_defaultCountingTime;
        }

        StartCoroutine(CoCounting());
    }

    public IEnumerator CoCounting()
    {
        // Rate per second: counting from 0 to 100 over 1 second gives 100 per second, about 1.7
        // per frame at 60 frames per second. A clamp keeps every step inside the start–end range.
        float amount = (m_endValue - m_startValue) / m_countingTime;
        m_currentValue = m_startValue;
        while (true)
        {
			yield return null;

			// When skipping is allowed, a click ends the count and jumps straight to the end value
			// below.
			if (m_isSkippable && Input.GetMouseButtonDown(0))
			{
				break;
			}

            if (m_startValue > m_endValue)
            {
                m_currentValue = Mathf.Clamp(m_currentValue + amount * Time.deltaTime, m_endValue, m_startValue);
                if (m_currentValue <= m_endValue)
                {
                    break;
                }
            }
            else
            {
                m_currentValue = Mathf.Clamp(m_currentValue + amount * Time.deltaTime, m_startValue, m_endValue);
                if (m_currentValue >= m_endValue)
                {
                    break;
                }
            }

            Refresh();
        }

        m_currentValue = m_endValue;

        Refresh();
    }

    private void Refresh()
    {
        if (m_text != null)
        {
            if (m_useComma)
            {
                m_text.text = string.Format("{0:N0}", (int)m_currentValue);
            }
            else
            {
                m_text.text = ((int)m_currentValue).ToString();
            }
        }
    }
}
