/*
 * Base for game objects that have hit points, a camp, a body collider and attack ids. Hits pass
 * through Hitted, which records each attack id in a short queue so IsAleadyAttackedAttackId can
 * reject repeats. ReduceHp lowers hp, marks the entity dead at zero and raises OnHpChanged, and
 * Die raises OnDie. Invincibility counts down in Update, while untouchability and blinking are
 * timed with Invoke and a coroutine. The animation, color and move-condition methods here are
 * empty or return fixed defaults.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;


public abstract class DDEntity : DDThing
{
    /// <summary>
    /// Raised by ReduceHp with max hp first, then remaining hp.
    /// </summary>
    public Action<float, float> OnHpChanged;
    public Action OnCrisis;
    /// <summary>
    /// Die clears this after invoking it, so a later Die raises nothing unless handlers subscribe
    /// again.
    /// </summary>
    public Action OnDie;

    [SerializeField] protected EntityTypes m_entityType;
    [SerializeField] protected Collider2D m_bodyCollider;
    protected SkinnedMeshRenderer[] m_bodySkinnedMeshRendererList;
    protected MeshRenderer[] m_bodyMeshRendererList;
    protected Animator m_bodyAnimator;
    [SerializeField] protected Transform m_bodyBaseTransform;
    protected HorizontalDirections m_frontSide;
    [SerializeField] protected float m_scaleRate = 1.0f;
    /// <summary>
    /// Time of the last id hand-out; the interval check in GetAttackId counts from it.
    /// </summary>
    private float m_lastAttackIdGetTime;
    /// <summary>
    /// Zero means no id is held, which makes GetAttackId generate a fresh one.
    /// </summary>
    protected int m_attackId;
    protected CampTypes m_campType;
    protected float m_maxHp;
    protected float m_remainHp;
    protected float m_remainInvincibleTime;
    protected Color m_orgColor;

    public float MaxHp => m_maxHp;
    public float RemainHp => m_remainHp;
    public Collider2D BodyCollider => m_bodyCollider;
    public Transform BodyBaseTransform => m_bodyBaseTransform;
    public EntityTypes EntityType => m_entityType;
    public bool IsInvincible => m_remainInvincibleTime > 0.0f;
    public Animator BodyAnimator => m_bodyAnimator;

    public int AttackId => m_attackId;

    public CampTypes CampType
    {
        get => m_campType;
        set => m_campType = value;
    }

    protected new void Awake()
    {
        base.Awake();
        // Renderers are gathered once here, so children added later are not blinked by
        // CoBlinkBody.
        m_bodyAnimator = GetComponent<Animator>();
        m_bodySkinnedMeshRendererList = GetComponentsInChildren<SkinnedMeshRenderer>();
        m_bodyMeshRendererList = GetComponentsInChildren<MeshRenderer>();
    }

    protected new void Start()
    {
    }

    protected void Update()
    {
        // The timer keeps counting below zero, so ResetInvincible is called on every frame after
        // the time runs out, not just once.
        m_remainInvincibleTime -= Time.deltaTime;
        if (m_remainInvincibleTime < 0.0f)
            ResetInvincible();
    }

    public virtual void SetCampType(CampTypes campType)
    {
        m_campType = campType;
    }

    protected void SetLayer(Transform trans, string layerName)
    {
        if (trans == null)
            return;

        trans.gameObject.layer = LayerMask.NameToLayer(layerName);
        foreach (Transform child in trans)
        {
            if (child == null)
                continue;

            SetLayer(child, layerName);
        }
    }

    protected void ResetHp(float maxHp)
    {
        m_maxHp = maxHp;
        m_remainHp = maxHp;
    }

    public override DDThing Place(Vector3 position, Quaternion rotation = new Quaternion(),
        Transform parent = null, bool isLocal = false)
    {
        base.Place(position, rotation, parent, isLocal);
        // Front side follows the sign of the world right axis after placement; a 180 degree turn
        // about Y points right toward negative x, which gives Left.
        if (m_transform.right.x < 0f)
            m_frontSide = HorizontalDirections.Left;
        else
            m_frontSide = HorizontalDirections.Right;
        
        return this;
    }

    public override DDThing Reset()
    {
        base.Reset();
        // The body base's offset and rotation are zeroed, so a reused entity starts with a
        // centered, unturned body.
        if (m_bodyBaseTransform != null)
        {
            m_bodyBaseTransform.localRotation = Quaternion.identity;
            m_bodyBaseTransform.localPosition = Vector3.zero;
        }

        return this;
    }

    public virtual void SetInvincible(float time)
    {
        // With value time and bounds from the remaining time to time, the clamp returns the larger
        // of the two, so a shorter call never cuts an active period. With 2 remaining, time 1
        // keeps 2 and time 3 sets 3.
        m_remainInvincibleTime = Mathf.Clamp(time, m_remainInvincibleTime, time);
    }

    public virtual void ResetInvincible()
    {
    }

    /// <summary>
    /// limitX and limitY are accepted but not passed on; the other flags go to the overload below,
    /// whose body is empty.
    /// </summary>
    public void SetMoveConditions(float limitX, float limitY, bool applyGravity, float gravityRate = 1.0f,
        bool applyAirResistance = false, float airResistanceRate = 1.0f, bool applyGroundFriction = false,
        float groundFrictionRate = 1.0f)
    {
        SetMoveConditions(applyGravity, gravityRate, applyAirResistance, airResistanceRate,
            applyGroundFriction, groundFrictionRate);
    }

    public void SetMoveConditions(bool applyGravity, float gravityRate = 1.0f, bool applyAirResistance = false,
        float airResistanceRate = 1.0f, bool applyGroundFriction = false, float groundFrictionRate = 1.0f)
    {
    }

    public void ResetAttackId()
    {
        m_attackId = 0;
    }

    /// <summary>
    /// This also refreshes the timestamp, which postpones the interval-based renewal in the
    /// overload below.
    /// </summary>
    public int GetAttackId()
    {
        m_lastAttackIdGetTime = Time.time;
        return m_attackId;
    }

    /// <summary>
    /// A new id is taken, and the timestamp refreshed, when no id is held, when forced, or when more
    /// than the interval has passed since the last refresh; otherwise the held id is returned.
    /// </summary>
    public int GetAttackId(float attackIdIncreaseIntervalTime, bool forceNewId)
    {
        // With an interval of 0.5 and the last refresh at 10.0, a new id is made at time 10.6,
        // since 10.1 > 10.0. An interval of zero or less turns the timed renewal off.
        if (m_attackId == 0 || forceNewId ||
            (attackIdIncreaseIntervalTime > 0.0f &&
             Time.time - attackIdIncreaseIntervalTime > m_lastAttackIdGetTime))
        {
            m_attackId = DDAttackManager.GenerateAttackId();
            m_lastAttackIdGetTime = Time.time;
        }

        return m_attackId;
    }

    /// <summary>
    /// Holds the recent attack ids that hit this entity; Hitted fills it through
    /// SaveAttackedAttackId and IsAleadyAttackedAttackId reads it.
    /// </summary>
    protected DDFixedQueue lastAttackedIdQueue = new DDFixedQueue(5, true);

    public bool IsAleadyAttackedAttackId(int attackId)
    {
        return lastAttackedIdQueue.Contains(attackId);
    }

    public void SaveAttackedAttackId(int attackId)
    {
        lastAttackedIdQueue.Enqueue(attackId);
    }

    public bool HasBodyAnimation(string animationName)
    {
        return false;
    }

    public bool PlayBodyAnimation(string animationName, Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> tk2dEndCallback = null)
    {
        return false;
    }

    public bool IsPlayingBodyAnimation()
    {
        return false;
    }

    public bool IsPlayingBodyAnimation(string animationName)
    {
        return false;
    }

    public Color GetBodyColor() => Color.white;

    public void SetBodyColor(Color32 color)
    {
    }

    public void ShowBody(bool show)
    {
    }

    public virtual void Hitted(int attackId, ElementalTypes elementalType, ConditionTypes conditionType,
        float damage, HitReactionTypes hitReactionType, Vector2 hitForceVect, Vector2 hitForceMinRate,
        Vector2 hitForceMaxRate)
    {
        // An override that skips this base call loses the duplicate-hit check.
        SaveAttackedAttackId(attackId);
    }

    protected virtual void ChangeBodyColor(Color color, float restoreTime = 0.0f)
    {
        // Invoke finds the method by its name, so renaming RestoreBodyColor breaks the scheduled
        // restore.
        if (restoreTime > 0.0f)
            Invoke("RestoreBodyColor", restoreTime);
    }

    protected virtual void RestoreBodyColor()
    {
    }

    public virtual void OnReceiveNoticeTriggerEnter(DDCollisionInfo info)
    {
    }

    public virtual void OnReceiveNoticeTriggerStay(DDCollisionInfo info)
    {
    }

    /// <summary>
    /// A pending ResetUntouchable from an earlier call is cancelled, so the newest period decides.
    /// </summary>
    protected virtual void SetUntouchable(float time)
    {
        CancelInvoke("ResetUntouchable");
        EnableBodyCollider(false);
        Invoke("ResetUntouchable", time);
    }

    protected virtual void ResetUntouchable()
    {
        // An entity that died in the meantime keeps its collider off.
        if (!m_isAlive)
            return;

        EnableBodyCollider(true);
    }

    protected void EnableBodyCollider(bool enable)
    {
        if (m_bodyCollider != null)
            m_bodyCollider.enabled = enable;
    }

    protected virtual void ReduceHp(float amount)
    {
        // The upper bound is the current hp, so hp never rises here. From 10, an amount of 3
        // leaves 7, 15 leaves 0, and -5 leaves 10.
        m_remainHp = Mathf.Clamp(m_remainHp - amount, 0.0f, m_remainHp);
        // Only the dead flag is set here; Die and OnDie are not called.
        if (m_remainHp <= 0.0f)
            m_isAlive = false;

        if (OnHpChanged != null)
            OnHpChanged(MaxHp, RemainHp);
    }

    protected void BlinkBody(float totalTime, int count)
    {
        StartCoroutine(CoBlinkBody(totalTime, count));
    }

    protected IEnumerator CoBlinkBody(float totalTime, int blinkCount)
    {
        // Each cycle hides the renderers for 0.1 s and shows them for the rest of its share. A
        // total of 1 and a count of 5 give 0.2 s cycles, 0.1 s hidden and 0.1 s shown. A count of
        // zero runs no cycle.
        float blinkTime = totalTime / blinkCount;
        int count = 0;
        while (count < blinkCount)
        {
            for (int loop = 0; loop < m_bodySkinnedMeshRendererList.Length; loop++)
                m_bodySkinnedMeshRendererList[loop].enabled = false;
            for (int loop = 0; loop < m_bodyMeshRendererList.Length; loop++)
                m_bodyMeshRendererList[loop].enabled = false;
            yield return new WaitForSeconds(0.1f);
            for (int loop = 0; loop < m_bodySkinnedMeshRendererList.Length; loop++)
                m_bodySkinnedMeshRendererList[loop].enabled = true;
            for (int loop = 0; loop < m_bodyMeshRendererList.Length; loop++)
                m_bodyMeshRendererList[loop].enabled = true;
            yield return new WaitForSeconds(blinkTime - 0.1f);
            count++;
        }
    }

    public virtual void Die()
    {
        m_isAlive = false;
        if (OnDie != null)
            OnDie();
        OnDie = null;
    }
}
