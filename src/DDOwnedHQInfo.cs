/*
 * Holds three upgrade levels that the player owns: HP, cool time and attack power.
 */
using UnityEngine;


public class DDOwnedHQInfo
{
	public int HpLevel
	{
		get;
		set;
	}
	public int CoolTimeLevel
	{
		get;
		set;
	}
	public int AttackPowerLevel
	{
		get;
		set;
	}
}
