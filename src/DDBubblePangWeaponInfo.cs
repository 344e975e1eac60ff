/*
 * Inspector-editable weapon settings: the time between shots and how long the weapon can be used.
 * Both are read-only to code.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class DDBubblePangWeaponInfo
{
	[SerializeField]
	float m_shotIntervalTime; 
	/// <summary>
	/// The default is 5, while the shot interval defaults to 0.
	/// </summary>
	[SerializeField]
	float m_usableTime = 5f;


	public float ShotIntervalTime
	{
		get
		{
			return m_shotIntervalTime;
		}
	}
	public float UsableTime
	{
		get
		{
			return m_usableTime;
		}
	}
}
