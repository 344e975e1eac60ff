/*
 * Entity data that adds a base attack power to the base HP it inherits.
 */
using UnityEngine;
using UnityEngine.UI;

public class DDActorInfo : DDEntityInfo
{
	public float BaseAttackPower
	{
		get;
		set;
	}
}
