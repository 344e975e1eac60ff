/*
 * Pools warhead objects keyed by a CostumeTypes code. Awake loads one prefab per code from the
 * Resources folder. GetWarhead reuses an inactive warhead of that code, or instantiates and
 * registers one, and then sets its camp. GetAliveWarheadCount counts the listed warheads of a code
 * whose IsAlive is true.
 */
using UnityEngine;

public class DDWarheadPool : DDThingPool
{
    public static DDWarheadPool Instance = null;

    protected void Awake()
    {
        base.Awake();

        Instance = this;
    }

    protected override void PreloadPrefabs(string path)
    {
        m_prefabDict.Clear();

        Object[] objects = Resources.LoadAll(path);
        foreach (Object obj in objects)
        {
            // The first prefab loaded for each code is kept, and later ones with the same code are
            // skipped.
            CostumeTypes warheadCode = (obj as GameObject).GetComponent<DDWarhead>().WarheadCode;
            if (m_prefabDict.ContainsKey(warheadCode.ToString()))
            {
                continue;
            }

            m_prefabDict.Add(warheadCode.ToString(), obj);
        }
    }

    public DDWarhead GetWarhead(CostumeTypes warheadCode, CampTypes campType, DDEntityInfo info = null)
    {
        DDWarhead warhead = null;

        // 실체가 있는 액터들 중에서 끌 수 있는 체커가 있으면 리턴
        for (int i = 0; i < m_thingList.Count; i++)
        {
            DDWarhead warh = m_thingList[i] as DDWarhead;
            // Free warheads are the inactive ones; the first match in list order is taken.
            if (warh.WarheadCode == warheadCode &&
                false == warh.gameObject.activeSelf)
            {
                warhead = warh;
                warhead.ThisGameObject.SetActive(true);
                break;
            }
        }

        // 실체가 없으면 생성 후 리턴
        if (warhead == null)
        {
            // With no prefab loaded for the code, the indexer throws KeyNotFoundException.
            GameObject warheadObject = Instantiate(m_prefabDict[warheadCode.ToString()]) as GameObject;
            if (warheadObject != null)
            {
                warhead = warheadObject.GetComponent<DDWarhead>();

                m_thingList.Add(warhead);
            }
        }

        if (warhead != null)
        {
            // The camp is set on reused warheads too, so a reused one never keeps its previous
            // camp.
            warhead.CampType = campType;
        }
        return warhead;
    }

    public int GetAliveWarheadCount(CostumeTypes warheadCode)
    {
        int count = 0;
        for (int i = 0; i < m_thingList.Count; i++)
        {
            // Only warheads of the given code are counted, whatever their camp.
            if ((m_thingList[i] as DDWarhead).WarheadCode == warheadCode &&
                m_thingList[i].IsAlive == true)
            {
                ++count;
            }
        }
        return count;
    }
}
