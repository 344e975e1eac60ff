/*
 * Pools text sign objects by sign type. Awake loads the prefabs in the serialized Resources
 * folder, keyed by the type's string form. GetTextSign reactivates an inactive sign of that type,
 * or instantiates and registers a new one.
 */
using UnityEngine;

public class DDTextSignPool : DDThingPool
{
	public static DDTextSignPool Instance = null;
	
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
            // Every asset in the folder must be a GameObject with DDTextSign. The first prefab
            // loaded for each type is kept.
            TextSignTypes signType = (obj as GameObject).GetComponent<DDTextSign>().TextSignType;
            if (m_prefabDict.ContainsKey(signType.ToString()))
            {
                continue;
            }

            m_prefabDict.Add(signType.ToString(), obj);
        }
    }

    public DDTextSign GetTextSign(TextSignTypes signType)
    {
        DDTextSign textSign = null;

        // 실체가 있는 sign 들 중에서 끌 수 있는 sign 가 있으면 리턴
        for (int i = 0; i < m_thingList.Count; i++)
        {
            DDTextSign sign = m_thingList[i] as DDTextSign;
            if (sign.TextSignType == signType &&
                false == sign.gameObject.activeSelf)
            {
                textSign = sign;
                textSign.ThisGameObject.SetActive(true);
                break;
            }
        }

        // 실체가 없으면 생성 후 리턴
        if (textSign == null)
        {
            // Reached only when no inactive sign of this type exists. A type with no loaded prefab
            // throws KeyNotFoundException here.
            GameObject signObject = Instantiate(m_prefabDict[signType.ToString()]) as GameObject;
            if (signObject != null)
            {
                textSign = signObject.GetComponent<DDTextSign>();

                m_thingList.Add(textSign);
            }
        }

        return textSign;
    }
}
