using UnityEngine;

/// <summary>
/// Pool of pick-up items (loot boxes, money, gems, balloons...), keyed by their ItemCode.
/// </summary>
public class DDItemPool : DDThingPool
{
    public static DDItemPool Instance = null;

    protected new void Awake()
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
            // Each asset needs a DDItem; repeated item codes keep the first prefab.
            ItemCodes itemCode = (obj as GameObject).GetComponent<DDItem>().ItemCode;
            if (m_prefabDict.ContainsKey(itemCode.ToString()))
            {
                continue;
            }

            m_prefabDict.Add(itemCode.ToString(), obj);
        }
    }

    public DDItem GetItem(ItemCodes itemCode)
    {
        DDItem item = null;

        // 꺼져 있는 같은 코드의 아이템이 있으면 재사용
        for (int i = 0; i < m_thingList.Count; i++)
        {
            DDItem each = m_thingList[i] as DDItem;
            if (each.ItemCode == itemCode &&
                false == each.ThisGameObject.activeSelf)
            {
                item = each;
                item.ThisGameObject.SetActive(true);
                break;
            }
        }

        // 없으면 생성 후 리턴
        if (item == null)
        {
            GameObject itemObject = Instantiate(m_prefabDict[itemCode.ToString()]) as GameObject;
            if (itemObject != null)
            {
                item = itemObject.GetComponent<DDItem>();

                m_thingList.Add(item);
            }
        }

        return item;
    }

    /// <summary>
    /// Items of this code that are out on the field.
    /// </summary>
    public int GetActiveItemCount(ItemCodes itemCode)
    {
        int count = 0;
        for (int i = 0; i < m_thingList.Count; i++)
        {
            if ((m_thingList[i] as DDItem).ItemCode == itemCode && m_thingList[i].ThisGameObject.activeSelf)
                ++count;
        }
        return count;
    }
}
