/*
 * Actor data for an enemy: adds a string id and an enemy code to the HP and attack power it
 * inherits.
 */
using UnityEngine;
using UnityEngine.UI;

public class DDEnemyInfo : DDActorInfo
{
	public string EnemyId
	{
		get;
		set;
	}

	public EnemyCodes EnemyCode
	{
		get;
		set;
	}
}
