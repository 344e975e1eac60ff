/*
 * Hands out pooled actor objects by actor code. Awake loads one prefab per code, and a request
 * reuses an inactive instance of that code before it instantiates a new one. Prefabs are looked up
 * by the code's string form. Every returned actor gets the requested camp, so a reused actor never
 * keeps its old one. The alive counts read each actor's IsAlive, which is separate from whether
 * its GameObject is active.
 */
using UnityEngine;

public class DDActorPool : DDThingPool
{
    public static DDActorPool Instance = null;

    protected void Awake()
    {
        // Base Awake runs first, so the prefab table is filled from the serialized folder before
        // Instance is set.
        base.Awake();

        Instance = this;
    }

    protected void Start()
    {
        base.Start();
    }

    protected override void PreloadPrefabs(string path)
    {
        m_prefabDict.Clear();

        Object[] objects = Resources.LoadAll(path);
        foreach (Object obj in objects)
        {
            // Every loaded asset must be a GameObject that carries DDActor. When two prefabs share
            // a code, the first one loaded is kept.
            ActorCodes actorCode = (obj as GameObject).GetComponent<DDActor>().ActorCode;
            if (m_prefabDict.ContainsKey(actorCode.ToString()))
            {
                continue;
            }

            m_prefabDict.Add(actorCode.ToString(), obj);
        }
    }

    public DDActor GetActor(ActorCodes actorCode, CampTypes campType)
    {
        DDActor actor = null;

        // 실체가 있는 액터들 중에서 끌 수 있는 액터가 있으면 리턴
        for (int i = 0; i < m_thingList.Count; i++)
        {
            DDActor selectActor = m_thingList[i] as DDActor;
            // The first inactive actor with a matching code, in list order, is the one reused.
            if (selectActor.ActorCode == actorCode &&
                false == selectActor.ThisGameObject.activeSelf)
            {
                actor = selectActor;
                actor.ThisGameObject.SetActive(true);
                break;
            }
        }

        // 실체가 없으면 생성 후 리턴
        if (actor == null)
        {
            // If no prefab was loaded for this code, the dictionary indexer throws
            // KeyNotFoundException.
            GameObject actorObject = Instantiate(m_prefabDict[actorCode.ToString()]) as GameObject;
            if (actorObject != null)
            {
                actor = actorObject.GetComponent<DDActor>();

                m_thingList.Add(actor);
            }
        }

        if (actor != null)
        {
            actor.CampType = campType;
        }
        return actor;
    }

    public int GetAliveActorCount()
    {
        int count = 0;
        for (int i = 0; i < m_thingList.Count; i++)
        {
            // Counts actors of every camp; the overload below also filters by camp.
            if ((m_thingList[i] as DDActor).IsAlive == true)
            {
                ++count;
            }
        }
        return count;
    }

    public int GetAliveActorCount(CampTypes campType)
    {
        int count = 0;
        for (int i = 0; i < m_thingList.Count; i++)
        {
            if ((m_thingList[i] as DDActor).CampType == campType &&
                (m_thingList[i] as DDActor).IsAlive == true)
            {
                ++count;
            }
        }
        return count;
    }
}
