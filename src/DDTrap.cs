/*
 * Trap entity that hurts actors of another camp when a reported trigger hit lands on their
 * FrontCollider. It then shows the hit effects, plays the sound and hides itself if it is
 * one-shot.
 */
using UnityEngine;


public class DDTrap : DDEntity
{
    [SerializeField] protected TrapCodes m_trapCode;
    [SerializeField] protected bool m_isOneShot = true;

    public TrapCodes TrapCode => m_trapCode;

    public override DDThing TakeOff()
    {
        base.TakeOff();

        return this;
    }

    public override void OnReceiveNoticeTriggerEnter(DDCollisionInfo collisionInfo)
    {
        base.OnReceiveNoticeTriggerEnter(collisionInfo);

        bool isAttackSuccess = false;

        // The target must carry a DDActor; otherwise GetComponent returns null and reading
        // CampType throws.
        if (collisionInfo.DstName.Equals("FrontCollider") &&
            collisionInfo.DstGameObject.GetComponent<DDActor>().CampType != m_campType)
        {
            // BeAttacked is sent up the target's hierarchy with the damage; DontRequireReceiver
            // means a target without that method raises no error.
            collisionInfo.DstGameObject.SendMessageUpwards("BeAttacked", collisionInfo.AttackInfo.Damage,
                SendMessageOptions.DontRequireReceiver);
            isAttackSuccess = true;
        }

        if (isAttackSuccess)
        {
            for (int loop = 0; loop < collisionInfo.AttackInfo.AttackSuccessEffectCodeList.Count; loop++)
                DDEffectPool.Instance.GetEffect(collisionInfo.AttackInfo.AttackSuccessEffectCodeList[loop])
                    .Place(collisionInfo.AttackInfo.ContactPoint).Reset().TakeOff();

            DDSoundManager.Instance.PlayFx(collisionInfo.AttackInfo.AttackSuccessFx);

            if(m_isOneShot)
                m_gameObject.SetActive(false);
        }
    }
}
