/*
 * Holds the details of one attack: who attacked, the direction, the damage, the attack types, and
 * what plays when the attack lands.
 */
using UnityEngine;
using System.Collections.Generic;

public class DDAttackInfo
{
	/// <summary>
	/// Starts empty rather than null, so callers can add codes to it right away.
	/// </summary>
	protected List<EffectCodes> m_attackSuccessEffectCodeList = new List<EffectCodes>();


	public int AttackId
	{
		get;
		set;
	}
	public CampTypes AttackerCampType
	{
		get;
		set;
	}
	public Vector3 AttackDirection
	{
		get;
		set;
	}
	public float Damage
	{
		get;
		set;
	}
	public MainAttackTypes MainAttackType
	{
		get;
		set;
	}
	public SubAttackTypes SubAttackType
	{
		get;
		set;
	}
	/// <summary>
	/// The getter returns the list itself, so adding to it changes this attack; the setter swaps in
	/// the caller's list.
	/// </summary>
	public List<EffectCodes> AttackSuccessEffectCodeList
	{
		get
		{
			return m_attackSuccessEffectCodeList;
		}
		set
		{
			m_attackSuccessEffectCodeList = value;
		}
	}
	public AudioClip AttackSuccessFx
	{
		get;
		set;
	}
	public Vector3 ContactPoint
	{
		get;
		set;
	}
}
