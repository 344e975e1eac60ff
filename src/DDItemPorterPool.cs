using UnityEngine;

/// <summary>
/// 운반자 풀 클래스.
/// </summary>
public class DDItemPorterPool : DDThingPool
{
	/// <summary>
	/// 운반자 풀 참조.
	/// </summary>
	public static DDItemPorterPool Instance;

	#region 유니티 콜백
	/// <summary>
	/// Awake 메소드. (최초 1회 초기화)
	/// </summary>
	new protected void Awake()
	{
		base.Awake();

		Instance = this;
	}
	#endregion

	#region 구현
	/// <summary>
	/// 프리팹들 미리 불러오기.
	/// </summary>
	protected override void PreloadPrefabs(string path)
	{
		m_prefabDict.Clear();
		// Every asset under path must be a GameObject with a DDItemPorter, otherwise the cast or
		// GetComponent fails.
		Object[] objects = Resources.LoadAll(path);
		foreach (Object obj in objects)
		{
			ItemPorterCodes porterCode = ((GameObject)obj).GetComponent<DDItemPorter>().PorterCode;
			// If two prefabs share a code, the first one loaded is kept and the later ones are
			// ignored.
			if (m_prefabDict.ContainsKey(porterCode.ToString()))
			{
				continue;
			}
			m_prefabDict.Add(porterCode.ToString(), obj);
		}
	}
	#endregion

	#region 액션
	/// <summary>
	/// 운반자 가져오기.
	/// </summary>
	public DDItemPorter GetPorter(ItemPorterCodes porterCode, DDEntityInfo info = null)
	{
		DDItemPorter porter = null;

		// 기능 1. 같은 코드의 운반자가 있는지 확인해서 있으면 가져온다.
		for (int i = 0; i < m_thingList.Count; i++)
		{
			DDItemPorter currPorter = (DDItemPorter)m_thingList[i];
			// Only inactive porters with the same code are reused; active ones are skipped.
			if (currPorter.PorterCode == porterCode && !currPorter.gameObject.activeSelf)
			{
				porter = currPorter;
				porter.ThisGameObject.SetActive(true);
				break;
			}
		}
		// 기능 2. 그런 운반자가 없을 경우 새로 생성한다.
		if (porter == null)
		{
			// A code with no loaded prefab makes the dictionary lookup throw.
			GameObject porterGameObject = (GameObject)Instantiate(m_prefabDict[porterCode.ToString()]);
			if (porterGameObject != null)
			{
				porter = porterGameObject.GetComponent<DDItemPorter>();
				// New porters are added to the list so a later call can reuse them once they are
				// deactivated.
				m_thingList.Add(porter);
			}
		}
		return porter;
	}
	#endregion
}
