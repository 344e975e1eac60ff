/*
 * Holds a scene-wide instance and a wave coroutine: whenever no enemy-camp actors are alive, it
 * places ninja actors at distinct, randomly chosen enemy spawn points.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DDStageManager : MonoBehaviour
{
    public static DDStageManager Instance;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
    }

    IEnumerator CoWave()
    {
        // The count is picked once, so every wave has the same size; the int Random.Range excludes
        // the top, so 5 points give 2 to 4.
        int spawnCount = Random.Range(2, DDStageArea.Instance.EnemySpawnPointList.Length);
        List<int> spawnPointIdxList = new List<int> ();
        while (true)
        {
            if (DDActorPool.Instance.GetAliveActorCount(CampTypes.EnemyCamp) == 0) {
                // The list is rebuilt each wave, and each picked index is removed, so no point is
                // used twice in one wave.
                spawnPointIdxList.Clear ();
                for (int i = 0; i < DDStageArea.Instance.EnemySpawnPointList.Length; i++) {
                    spawnPointIdxList.Add (i);
                }
                for (int i = 0; i < spawnCount; i++) {
                    int randIdx = Random.Range (0, spawnPointIdxList.Count);
                    Transform spawpPointTr = DDStageArea.Instance.EnemySpawnPointList [spawnPointIdxList [randIdx]];
                    spawnPointIdxList.RemoveAt (randIdx);
                    DDActorPool.Instance.GetActor(ActorCodes.Ninja, CampTypes.EnemyCamp).Place(spawpPointTr.position, spawpPointTr.rotation, null, false).Reset().TakeOff();
                }
            }
            // The alive check runs once per frame.
            yield return null;
        }
    }
}
