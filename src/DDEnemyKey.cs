/*
 * Key pairing an actor code with a level. Equals and GetHashCode both use the two fields, so
 * separately built keys with the same pair match in hashed collections.
 */
using UnityEngine;

[System.Serializable]
public class DDEnemyKey
{
    private ActorCodes m_actorCode;
    private int m_level;

    public DDEnemyKey(ActorCodes actorCode, int level)
    {
        m_actorCode = actorCode;
        m_level = level;
    }

    public ActorCodes ActorCode
    {
        get { return m_actorCode; }
    }

    public int Level
    {
        get { return m_level; }
    }

    public override bool Equals(object otherObj)
    {
        DDEnemyKey realOtherObj = otherObj as DDEnemyKey;

        if (realOtherObj == null)
            return false;
        else
            return (this.m_actorCode == realOtherObj.m_actorCode) && (this.m_level == realOtherObj.m_level);
    }

    public override int GetHashCode()
    {
        // XOR lets different pairs share a hash, which only costs extra Equals calls.
        return (m_actorCode.GetHashCode() ^ m_level.GetHashCode());
    }
}
