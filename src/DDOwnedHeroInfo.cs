/*
 * Holds an owned hero's actor code and one obscured ability level for each hero ability type.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class DDOwnedHeroInfo
{
	/// <summary>
	/// The array is sized by HeroAbilityTypes.Count and indexed by an ability type cast to int.
	/// </summary>
	ObscuredInt[] m_abilityLevelList = new ObscuredInt[(int)HeroAbilityTypes.Count];


	public ActorCodes ActorCode
	{
		get;
		set;
	}
	/// <summary>
	/// Returns the array itself, so callers change levels by writing into its elements.
	/// </summary>
	public ObscuredInt[] AbilityLevelList
	{
		get
		{
			return m_abilityLevelList;
		}
	}
}
