/*
 * Effect that plays a named sprite animation on take-off and disables itself when the
 * animation-end callback fires, clearing that callback first.
 */
using UnityEngine;


public class DDSpriteEffect : DDEffect
{
    public tk2dSpriteAnimator m_bodySprite;
    public string m_animationName;

    public override DDThing TakeOff()
    {
        base.TakeOff();

        DDSpriteManager.PlayAnimation(m_bodySprite, m_animationName, OnAnimationEnded);

        return this;
    }

    protected void OnAnimationEnded(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip)
    {
        DDSpriteManager.ClearEndCallback(m_bodySprite);
        m_gameObject.SetActive(false);
    }
}
