/*
 * Item that is credited to the main scene as soon as it takes off, then floats upward and fades
 * out before disabling itself.
 */
using UnityEngine;


public class DDFadeItem : DDItem
{
    [SerializeField] private float m_moveSpeed = 10f;
    [SerializeField] private float m_fadeOutTime = 1.5f;

    public override DDThing TakeOff()
    {
        base.TakeOff();
        DDMainScene.Instance.OnGetItem(m_itemCode, m_value);

        if (m_rigidbody != null)
            m_rigidbody.AddForce(new Vector2(0.0f, m_moveSpeed));

        // Stopping tweens and snapping alpha to 1 first keeps a reused item's old fade from
        // finishing early and hiding it.
        iTween.Stop(m_gameObject, true);
        iTween.FadeTo(m_gameObject, iTween.Hash("alpha", 1, "time", 0));
        iTween.FadeTo(m_gameObject,
            iTween.Hash("alpha", 0, "easetype", iTween.EaseType.linear, "delay", 0.5f, "oncompletetarget", m_gameObject,
                "oncomplete", "OnFadeOutCompleted", "time", m_fadeOutTime));

        return this;
    }

    private void OnFadeOutCompleted()
    {
        m_gameObject.SetActive(false);
    }
}
