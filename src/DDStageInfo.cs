/*
 * Data for one stage: the mission goal values, the map type and an ordered list of waves.
 */
using UnityEngine;
using System.Collections.Generic;

public class DDStageInfo
{
	/// <summary>
	/// This list is public and can also be changed without AddWaveInfo.
	/// </summary>
	public List<DDWaveInfo> m_waveInfoList = new List<DDWaveInfo>();


	public MissionTypes MissionType
	{
		get;
		set;
	}
	public float MissionTime
	{
		get;
		set;
	}
	public float MissionDistance
	{
		get;
		set;
	}
	public int MissionCount
	{
		get;
		set;
	}


	public StageMapTypes MapType
	{
		get;
		set;
	}

	public void AddWaveInfo(DDWaveInfo info)
	{
		m_waveInfoList.Add (info);
	}
	public int GetWaveCount()
	{
		return m_waveInfoList.Count;
	}
	/// <summary>
	/// Returns null for an idx equal to or past the wave count.
	/// </summary>
	public DDWaveInfo GetWaveInfo(int idx)
	{
		if(idx < GetWaveCount ())
		{
			return m_waveInfoList [idx];
		}
		else
		{
			return null;
		}
	}
}
