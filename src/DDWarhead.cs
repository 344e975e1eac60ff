/*
 * Projectile that, once reset with an attack power and taken off, flies along its local right axis
 * every frame. Entering any 3D trigger sends BeAttacked with the attack power up that collider's
 * hierarchy, spawns a spark and deactivates the projectile. When the flag is set, leaving the
 * stage rectangle also deactivates it. TakeOffForBook only plays the animation and does not move
 * the projectile.
 */
using System.Collections;
using UnityEngine;


public class DDWarhead : DDEntity
{
    [SerializeField] protected CostumeTypes m_warheadCode;
    [SerializeField] protected bool m_randomAngleAppear;
    [SerializeField] protected float m_moveSpeed;
    [SerializeField] protected tk2dSpriteAnimator m_bodySprite;
    [SerializeField] protected DDEffect[] m_attackSuccessEffectList;

    protected bool m_deactivateWhenOutOfStageArea;
    protected float m_attackPower;
    [SerializeField] protected Transform m_shotPointTransform;
    [SerializeField] protected bool m_isOneShot = true;

    public CostumeTypes WarheadCode => m_warheadCode;

    protected new void Awake()
    {
        base.Awake();
    }

    protected new void Start()
    {
        base.Start();
        
    }

    protected new void Update()
    {
        base.Update();
        if (m_deactivateWhenOutOfStageArea)
        {
            // The stage is the rectangle between the min and max points; any coordinate outside it
            // ends the shot.
            if (m_transform.position.x > DDStageArea.Instance.StageLimitMaxPointTransform.position.x ||
                m_transform.position.x < DDStageArea.Instance.StageLimitMinPointTransform.position.x ||
                m_transform.position.y > DDStageArea.Instance.StageLimitMaxPointTransform.position.y ||
                m_transform.position.y < DDStageArea.Instance.StageLimitMinPointTransform.position.y)
                Deactivate();
        }
    }

    /// <summary>
    /// isCritical is not stored; attackPower is what a hit sends.
    /// </summary>
    public DDThing Reset(bool deactivateWhenOutOfStageArea, float attackPower, bool isCritical)
    {
        Reset();

        m_deactivateWhenOutOfStageArea = deactivateWhenOutOfStageArea;
        m_attackPower = attackPower;
        // Stops a CoMove left from an earlier flight before the next take-off starts another.
        StopAllCoroutines();

        return this;
    }

    public override DDThing TakeOff()
    {
        base.TakeOff();
        StartCoroutine(CoMove());
        return this;
    }

    public void TakeOffForBook()
    {
        base.TakeOff();
        m_bodySprite.Play(m_warheadCode.ToString());
    }

    protected virtual IEnumerator CoMove()
    {
        // The animation clip is looked up by the warhead code's enum name.
        m_bodySprite.Play(m_warheadCode.ToString());
        while (true)
        {
            // Translate works in local space, so the shot follows its own rotation at m_moveSpeed
            // units per second until it is deactivated.
            m_transform.Translate(Vector3.right * m_moveSpeed * Time.deltaTime);
            yield return null;
        }
    }

    protected void OnTriggerEnter(Collider otherCol)
    {
        otherCol.SendMessageUpwards("BeAttacked", m_attackPower, SendMessageOptions.DontRequireReceiver);
        DDEffectPool.Instance.GetEffect(EffectCodes.HitSpark).Place(m_transform.position).Reset().TakeOff();
        Deactivate();
    }

    protected void ShowAttackSuccessEffects()
    {
        // Each listed effect supplies only its code; a fresh effect with that code is taken from
        // the pool and placed at the warhead.
        for (int loop = 0; loop < m_attackSuccessEffectList.Length; loop++)
            DDEffectPool.Instance.GetEffect(m_attackSuccessEffectList[loop].EffectCode).Place(ThisTransform.position)
                .Reset().TakeOff();
    }
}
