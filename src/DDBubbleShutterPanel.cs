/*
 * Shutter transition made of bubbles. Closing grows every bubble to the scale-up size. Opening
 * starts each bubble at that size and shrinks it to zero, and only opening deactivates the panel
 * afterwards.
 */
using UnityEngine;
using System.Collections;

public class DDBubbleShutterPanel : DDShutterPanel
{
    [SerializeField]
    protected GameObject[] m_bubbleList = null;
    [SerializeField]
    protected float m_bubbleScaleUpSize = 10.0f;

    public override IEnumerator CoOpenShutter()
    {
        Activate();
        for (int i = 0; i < m_bubbleList.Length; ++i)
        {
            m_bubbleList[i].transform.localScale = Vector3.one * m_bubbleScaleUpSize;
            // Each bubble gets its own random duration between 0.2 seconds and the open time, so
            // the bubbles vanish unevenly.
            iTween.ScaleTo(m_bubbleList[i],
                    iTween.Hash("scale", Vector3.zero,
                                "easetype", m_shutterOpenEaseType,
                                "islocal", true,
                                "time", Random.Range(0.2f, m_shutterOpenTime)));
        }

        DDSoundManager.Instance.PlayFx(m_openSound);

        // Waiting the whole open time outlasts every random tween duration, so Deactivate does not
        // cut any bubble short.
        yield return new WaitForSeconds(m_shutterOpenTime);

        Deactivate();
    }

    public override IEnumerator CoCloseShutter()
    {
        Activate();
        for (int i = 0; i < m_bubbleList.Length; ++i)
        {
            // The panel stays active in the closed state; the next open resets each bubble to full
            // size before shrinking it.
            iTween.ScaleTo(m_bubbleList[i],
                    iTween.Hash("scale", Vector3.one * m_bubbleScaleUpSize,
                                "easetype", m_shutterCloseEaseType,
                                "islocal", true,
                                "time", Random.Range(0.2f, m_shutterCloseTime)));
        }

        DDSoundManager.Instance.PlayFx(m_closeSound);
        yield return new WaitForSeconds(m_shutterCloseTime);
    }

    public override void CloseShuterImmediately()
    {
        Activate();
        for (int i = 0; i < m_bubbleList.Length; ++i)
        {
            m_bubbleList[i].transform.localScale = Vector3.one * m_bubbleScaleUpSize;
        }
    }
}
