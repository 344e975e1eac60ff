/*
 * Records one contact between a source and a destination GameObject. The attack info is attached
 * later by a separate call.
 */
using UnityEngine;

public class DDCollisionInfo
{
	GameObject m_srcGameObject;
	GameObject m_dstGameObject;
	string m_srcName;
	string m_dstName;

	DDAttackInfo m_attackInfo;


	/// <summary>
	/// Both objects must be non-null, because their names are read here. The names are kept as they
	/// were at this moment, even if the objects are later renamed or destroyed.
	/// </summary>
	public DDCollisionInfo(GameObject srcGameObject, GameObject dstGameObject)
	{
		m_srcGameObject = srcGameObject;
		m_dstGameObject = dstGameObject;

		m_srcName = m_srcGameObject.name;
		m_dstName = m_dstGameObject.name;
	}

	public GameObject SrcGameObject
	{
		get
		{
			return m_srcGameObject;
		}
	}
	public GameObject DstGameObject
	{
		get
		{
			return m_dstGameObject;
		}
	}


	public string SrcName
	{
		get
		{
			return m_srcName;
		}
	}
	public string DstName
	{
		get
		{
			return m_dstName;
		}
	}


	/// <summary>
	/// Null until SetAttackInfo is called.
	/// </summary>
	public DDAttackInfo AttackInfo
	{
		get
		{
			return m_attackInfo;
		}
	}


	public void SetAttackInfo(DDAttackInfo info)
	{
		m_attackInfo = info;
	}
}
