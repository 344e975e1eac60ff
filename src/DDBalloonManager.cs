/*
 * Every m_balloonSpawnIntervalTime seconds, spawns a pooled yellow balloon at a random point along
 * a horizontal line and plays a spawn sound, but only once the hero level reaches 599.
 * SpawnBalloon is public, so other code can call it directly and spawn a balloon at any level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DDBalloonManager : MonoBehaviour {
    public static DDBalloonManager Instance;

    [SerializeField]
    private Transform m_minBalloonPointTransform;
    [SerializeField]
    private Transform m_maxBalloonPointTransform;
    [SerializeField]
    private Transform m_balloonWaitPointTransform;
    [SerializeField]
    private AudioClip m_balloonSpawnFx;
    [SerializeField]
    private int m_balloonSpawnIntervalTime = 10;

    public Transform MaxBalloonPointTransform {
        get { return m_maxBalloonPointTransform; }
    }
    public Transform BalloonWaitPointTransform {
        get { return m_balloonWaitPointTransform; }
    }

    private void Awake() {
        Instance = this;
    }

    // Use this for initialization
    void Start () {
        StartCoroutine(CoIdle());
	}

    private IEnumerator CoIdle() {
        while (true) {
            yield return new WaitForSeconds(m_balloonSpawnIntervalTime);

            // The level is checked on every tick, so spawning starts on the first tick after the
            // level reaches 599.
            if (DDPlayerData.CurrentHeroLevel >= 599) {
                SpawnBalloon();
            }
        }
    }

    public void SpawnBalloon() {
        // Only x is random, between the min and max points' x values; y and z come from the min
        // point. For example, min x -3 and max x 3 give any x from -3 to 3.
        DDItemPool.Instance.GetItem(ItemCodes.BalloonYellow).Place(new Vector3(UnityEngine.Random.Range(m_minBalloonPointTransform.position.x, m_maxBalloonPointTransform.position.x),
                                                                               m_minBalloonPointTransform.position.y,
                                                                               m_minBalloonPointTransform.position.z)).Reset().TakeOff();
        // The sound plays on every spawn, including direct calls to SpawnBalloon.
        DDSoundManager.Instance.PlayFx(m_balloonSpawnFx);
    }
}
