/*
 * Hands out an animator controller for an actor, choosing it by the actor's camp alone.
 */
using UnityEngine;

public class DDFSMManager : MonoBehaviour {
    public static DDFSMManager Instance;

    public RuntimeAnimatorController m_playerHeroController;
    public RuntimeAnimatorController m_enemyController;

    void Awake() {
        Instance = this;
    }

    /// <summary>
    /// actorCode is never read: PlayerCamp gets m_playerHeroController, and every other camp gets
    /// m_enemyController.
    /// </summary>
    public RuntimeAnimatorController GetFSM(ActorCodes actorCode, CampTypes campType) {
        RuntimeAnimatorController runtimeAnimatorController = null;

        if (campType == CampTypes.PlayerCamp) {
            runtimeAnimatorController = m_playerHeroController;
        } else {
            runtimeAnimatorController = m_enemyController;
        }

        return runtimeAnimatorController;
    }
}
