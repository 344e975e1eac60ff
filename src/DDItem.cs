/*
 * Base for collectible items that carry a code and a large-integer value. Reset(value) resets the
 * item and then sets the value. GotIt plays the pickup effect and sound, credits the value to the
 * current main scene and hides the item.
 */
using UnityEngine;


public class DDItem : DDEntity
{
    [SerializeField] protected ItemCodes m_itemCode;
    [SerializeField] protected bool m_setEffectAngleToThisTransform;
    [SerializeField] protected DDEffect m_getEffect;
    [SerializeField] protected AudioClip m_getFx;

    protected Rigidbody2D m_rigidbody;
    protected System.Numerics.BigInteger m_value;

    public ItemCodes ItemCode => m_itemCode;

    protected new void Awake()
    {
        base.Awake();
        m_rigidbody = GetComponent<Rigidbody2D>();
    }

    public DDThing Reset(System.Numerics.BigInteger value)
    {
        // The virtual reset runs first, so any subclass override also runs, and the value is
        // stored after it.
        Reset();
        m_value = value;

        return this;
    }

    public override DDThing Reset()
    {
        base.Reset();
        if (m_rigidbody != null)
            m_rigidbody.velocity = Vector3.zero;

        return this;
    }

    public virtual void GotIt()
    {
        if (m_getEffect != null)
            DDEffectPool.Instance.GetEffect(m_getEffect.EffectCode).Reset().Place(m_transform.position,
                m_setEffectAngleToThisTransform ? m_transform.rotation : Quaternion.identity).Reset()
                .TakeOff();

        DDSoundManager.Instance.PlayFx(m_getFx);
        ((DDMainScene)DDScene.CurrentScene).OnGetItem(m_itemCode, m_value);
        gameObject.SetActive(false);
    }
}
