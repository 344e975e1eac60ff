/*
 * Flies a collectible balloon straight up after take-off and turns a tap into money. TakeOff
 * restarts the CoFly coroutine, which moves the balloon each frame and keeps its collider off
 * until it rises past the manager's wait point. CoFly deactivates the balloon once it climbs above
 * the max point. GotIt plays the effect and both sounds, spawns a money item and deactivates the
 * balloon.
 */
using System.Collections;
using UnityEngine;


public class DDBalloon : DDItem
{
    [SerializeField] private float m_moveSpeed;
    [SerializeField] private AudioClip m_successFx;

    [SerializeField] private float m_waitTime = 10.0f;
    
    public override DDThing TakeOff()
    {
        base.TakeOff();

        // Stopping first keeps a reused balloon from running two flights at once.
        StopAllCoroutines();
        StartCoroutine(CoFly());

        return this;
    }

    private IEnumerator CoFly()
    {
        while (true)
        {
            yield return null;
            m_transform.position = new Vector3(m_transform.position.x,
                m_transform.position.y + m_moveSpeed * Time.deltaTime, m_transform.position.z);

            // Below the wait point the collider is off, so the balloon can't be hit until it has
            // risen past that point.
            if (m_transform.position.y < DDBalloonManager.Instance.BalloonWaitPointTransform.position.y)
                EnableBodyCollider(false);
            else
                EnableBodyCollider(true);

            if (m_transform.position.y > DDBalloonManager.Instance.MaxBalloonPointTransform.position.y)
                break;
        }

        Deactivate();
    }

    public override void GotIt()
    {
        if (m_getEffect != null)
            DDEffectPool.Instance.GetEffect(m_getEffect.EffectCode).Reset().Place(m_transform.position,
                m_setEffectAngleToThisTransform ? m_transform.rotation : Quaternion.identity).Reset()
                .TakeOff();

        DDSoundManager.Instance.PlayFx(m_getFx);
        DDSoundManager.Instance.PlayFx(m_successFx);

        ((DDItem)DDItemPool.Instance.GetItem(ItemCodes.Money)
            .Place(m_transform.position)).Reset(DDPlayerData.TotalEarningPerSecWithoutBooster * DDGameManager.Instance.BalloonMoneyValueTime)
            .TakeOff();

        Deactivate();
    }
}
