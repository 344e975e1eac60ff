/*
 * Data for a group of waves: a launching distance, an area width and an ordered wave list.
 */
using UnityEngine;
using System.Collections.Generic;

public class DDWaveGroupInfo
{
	public float m_launchingDistance;
	public float m_areaWidth;
	public List<DDWaveInfo> m_waveInfoList = new List<DDWaveInfo>();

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
