/*
 * An ordered list of stage infos for one chapter. Stages are added in order and read back by
 * index.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class DDChapterInfo
{
	protected List<DDStageInfo> m_stageInfoList = new List<DDStageInfo>();



	public void Clear()
	{
		m_stageInfoList.Clear ();
	}
	public void AddStageInfo(DDStageInfo info)
	{
		m_stageInfoList.Add (info);
	}
	/// <summary>
	/// Returns the stage at stageIdx. An index equal to or past the count gives null, not an
	/// exception; for example, index 3 of a three-stage chapter returns null.
	/// </summary>
	public DDStageInfo GetStageInfo(int stageIdx)
	{
		if(stageIdx < GetStageCount ())
		{
			return m_stageInfoList [stageIdx];
		}
		else
		{
			return null;
		}
	}
	public int GetStageCount()
	{
		return m_stageInfoList.Count;
	}
}
