/*
 * The root data type of the info chain; it holds only a base HP value.
 */
using UnityEngine;
using UnityEngine.UI;

public class DDEntityInfo
{
	public float BaseHp
	{
		get;
		set;
	}
}
