/*
 * Base for the object pools. Subclasses fill the prefab table in Awake from a serialized Resources
 * folder and keep every instance they create in m_thingList. Inactive instances are the free ones
 * to reuse, while the alive queries go by each thing's IsAlive. The whole-pool operations forget,
 * destroy or deactivate the listed things.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class DDThingPool : MonoBehaviour
{
    /// <summary>
    /// Holds active and inactive instances alike. Only the clear methods remove entries.
    /// </summary>
    protected List<DDThing> m_thingList = new List<DDThing>();
    public List<DDThing> ThingList { get { return m_thingList; } }

    protected abstract void PreloadPrefabs(string path);

    [SerializeField]
    private string m_prefabFolderPath;

    protected Dictionary<string, Object> m_prefabDict = new Dictionary<string, Object>();

    protected void Awake()
    {
        PreloadPrefabs(m_prefabFolderPath);
    }

    protected void Start()
    {

    }

    protected void OnDestroy()
    {
        m_prefabDict.Clear();
    }

    public virtual void ClearAllList()
    {
        // Only forgets the references; the GameObjects stay in the scene.
        m_thingList.Clear();
    }

    public virtual void DestroyAllThingObjects()
	{
        for (int i = (m_thingList.Count - 1); i >= 0; i--)
		{
            Destroy(m_thingList[i].ThisGameObject);
		}
		
        m_thingList.Clear();
	}

    public virtual void DeactiveAllThings()
    {
        for (int i = (m_thingList.Count - 1); i >= 0; i--)
        {
            // The things stay listed, so the pool getters can reuse them.
            m_thingList[i].Deactivate();
        }
    }

    public bool IsAllThingsDisabled()
    {
        for (int i = 0; i < m_thingList.Count; i++)
        {
            if (m_thingList[i].gameObject.activeSelf == true)
            {
                return false;
            }
        }
        // An empty pool counts as all disabled.
        return true;
    }

    public int GetAliveThingCount()
    {
        int count = 0;
        for (int i = 0; i < m_thingList.Count; i++)
        {
            if (m_thingList[i].IsAlive == true)
            {
                ++count;
            }
        }
        return count;
    }

    public List<DDThing> GetAliveThingList()
    {
        List<DDThing> aliveList = new List<DDThing>();
        for (int i = 0; i < m_thingList.Count; i++)
        {
            if (m_thingList[i].IsAlive == true)
            {
                aliveList.Add(m_thingList[i]);
            }
        }
        return aliveList;
    }

    public void AddThing(DDThing thing)
    {
        // There is no duplicate check, so adding the same thing twice counts it twice.
        m_thingList.Add(thing);
    }
}
