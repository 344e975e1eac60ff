/*
 * Warhead that may turn its sprite to a random angle on each reset and stores an optional target
 * enemy at take-off, while it moves like its base.
 */
using UnityEngine;
using Random = UnityEngine.Random;


public class DDHomingWarhead : DDWarhead
{
    private DDEnemy m_targetEnemy;
    private Transform m_targetEnemyTransform;
    private bool m_isRotationWarhead;

    protected new void Awake()
    {
        base.Awake();
        // Checked once here; only warheads with a DDRotate child get the random starting angle.
        m_isRotationWarhead = GetComponentInChildren<DDRotate>() != null;
    }

    public override DDThing Reset()
    {
        base.Reset();
        if (m_isRotationWarhead)
            m_bodySprite.transform.rotation =
                Quaternion.Euler(0.0f, 0.0f, Random.Range(0, 360));
        StopAllCoroutines();
        m_targetEnemy = null;
        m_targetEnemyTransform = null;

        return this;
    }

    /// <summary>
    /// Stores a target, which can be null; the base TakeOff starts the straight-line CoMove.
    /// </summary>
    public DDThing TakeOff(DDEnemy targetEnemy)
    {
        base.TakeOff();
        m_targetEnemy = targetEnemy;
        if (targetEnemy != null)
            m_targetEnemyTransform = targetEnemy.ThisTransform;

        return this;
    }
}
