/*
 * Floating text sign that, on TakeOff(text), moves by a local offset, scales to a uniform rate and
 * fades in from transparent. All three run at once, each with its own duration and ease type. When
 * the fade completes it stops all tweens and disables the object, so the fade time sets the sign's
 * lifetime.
 */
using UnityEngine;


public class DDTextSign : DDThing
{
    [SerializeField] protected TextSignTypes m_textSignType;
    [SerializeField] protected Vector2 m_moveByVect;
    [SerializeField] protected float m_moveTime;
    [SerializeField] protected float m_scaleTime;
    [SerializeField] protected float m_fadeTime;

    protected TextMesh m_textMesh;

    [SerializeField] protected iTween.EaseType m_moveEaseType = iTween.EaseType.linear;
    [SerializeField] protected float m_scaleToRate = 1.0f;
    [SerializeField] protected iTween.EaseType m_scaleEaseType = iTween.EaseType.linear;

    public TextSignTypes TextSignType => m_textSignType;

    protected new void Awake()
    {
        base.Awake();
        m_textMesh = GetComponent<TextMesh>();
    }

    public override DDThing Reset()
    {
        base.Reset();
        // Stopping tweens here keeps a reused sign from carrying on an old move, scale or fade.
        iTween.Stop(m_gameObject);

        return this;
    }

    public void TakeOff(string text)
    {
        base.TakeOff();
        m_textMesh.text = text;

        iTween.MoveBy(m_gameObject, iTween.Hash("x", m_moveByVect.x, "y", m_moveByVect.y, "islocal", true, "easetype",
            m_moveEaseType, "time", m_moveTime));
        iTween.ScaleTo(m_gameObject, iTween.Hash("x", m_scaleToRate, "y", m_scaleToRate, "easetype", m_scaleEaseType,
            "time", m_scaleTime));
        // A move or scale time longer than m_fadeTime is cut off when DisableAfterTime stops the
        // tweens.
        iTween.FadeFrom(m_gameObject,
            iTween.Hash("alpha", 0, "amount", 1, "easetype", iTween.EaseType.linear, "oncompletetarget", m_gameObject,
                "oncomplete", "DisableAfterTime", "time", m_fadeTime));
    }

    private void DisableAfterTime()
    {
        iTween.Stop(m_gameObject);
        gameObject.SetActive(false);
    }
}
