/*
 * Pools effect objects keyed by effect code. Awake loads every prefab in the configured Resources
 * folder into the table. GetEffect reactivates an inactive effect of the same code, or
 * instantiates and registers a new one.
 */
using UnityEngine;

public class DDEffectPool : DDThingPool
{
    public static DDEffectPool Instance = null;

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
            // Keys are the enum's string form. A later prefab with a code already seen is skipped,
            // so the first one loaded wins.
            EffectCodes effectCode = (obj as GameObject).GetComponent<DDEffect>().EffectCode;
            if (m_prefabDict.ContainsKey(effectCode.ToString()))
            {
                continue;
            }

            m_prefabDict.Add(effectCode.ToString(), obj);
        }
    }

    public DDEffect GetEffect(EffectCodes effectCode)
    {
        DDEffect effect = null;

        // 실체가 있는 Effect 들 중에서 끌 수 있는 이펙트가 있으면 리턴
        for (int i = 0; i < m_thingList.Count; i++)
        {
            DDEffect eff = m_thingList[i] as DDEffect;
            if (eff.EffectCode == effectCode &&
                false == eff.gameObject.activeSelf)
            {
                effect = eff;
                effect.ThisGameObject.SetActive(true);
                break;
            }
        }

        // 실체가 없으면 생성 후 리턴
        if (effect == null)
        {
            // Reached only when no inactive effect of this code is pooled. A code with no loaded
            // prefab makes the indexer throw KeyNotFoundException.
            GameObject effectObject = Instantiate(m_prefabDict[effectCode.ToString()]) as GameObject;
            if (effectObject != null)
            {
                effect = effectObject.GetComponent<DDEffect>();

                m_thingList.Add(effect);
            }
        }

        return effect;
    }
}
