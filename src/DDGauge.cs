/*
 * Bar and optional label showing a value against a maximum; either element may be left unassigned
 * and is then skipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class DDGauge : MonoBehaviour
{
    [SerializeField]
    protected Image m_gaugeBarImage = null;
    [SerializeField]
    protected Text m_gaugeValueText = null;

    protected GameObject m_gameObject = null;
    protected Transform m_transform = null;

    public GameObject ThisGameObject
    {
        get
        {
            return m_gameObject;
        }
    }
    public Transform ThisTransform
    {
        get
        {
            return m_transform;
        }
    }

    protected void Awake()
    {
        m_gameObject = gameObject;
        m_transform = transform;
    }

    public void RefreshGauge(float max, float amount)
    {
        if (m_gaugeBarImage != null)
        {
            // Fill is the plain ratio: an amount of 3 with a max of 10 gives 0.3 and the label
            // 3/10.
            m_gaugeBarImage.fillAmount = amount / max;
        }

        if (m_gaugeValueText != null)
        {
            // With a max of zero, only the amount is written, with no denominator.
            if (max == 0)
            {
                m_gaugeValueText.text = ((int)amount).ToString();
            }
            else
            {
                m_gaugeValueText.text = ((int)amount).ToString() + "/" + ((int)max).ToString();
            }
        }
    }

    /// <summary>
    /// Double version for large values: the label casts both numbers to long instead of int and
    /// always shows remain/max.
    /// </summary>
    public void RefreshGauge(double max, double remain)
    {
        if (m_gaugeBarImage != null)
        {
            m_gaugeBarImage.fillAmount = (float)(remain / max);
        }

        if (m_gaugeValueText != null)
        {
            m_gaugeValueText.text = ((long)remain).ToString() + "/" + ((long)max).ToString();
        }
    }
}
