/*
 * Gauge driven by a target's callbacks: value changes redraw it, and it hides itself on release,
 * or once remain reaches zero or below when the flag is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class DDAutoGauge : DDGauge
{
    [SerializeField]
    protected bool m_releaseWhenRemainZero;

    public void OnTargetValueChanged(float max, float remain)
    {
        if (m_releaseWhenRemainZero && remain <= 0)
        {
            m_gameObject.SetActive(false);
        }
        else
        {
            RefreshGauge(max, remain);
        }
    }

    public void OnReleaseFromTarget()
    {
        m_gameObject.SetActive(false);
    }
}
