/*
 * Data for one wave: its type and start rule, the distance and time values, which enemy to spawn,
 * how many, and the distance between spawns.
 */
using UnityEngine;

public class DDWaveInfo
{
	public WaveTypes WaveType
	{
		get;
		set;
	}
	public WaveStartTypes WaveStartType
	{
		get;
		set;
	}
	public float AfterDistance
	{
		get;
		set;
	}
	public float AfterTime
	{
		get;
		set;
	}

	public string EnemyId
	{
		get;
		set;
	}
	public int SpawnCount
	{
		get;
		set;
	}
	public float IntervalDistance
	{
		get;
		set;
	}
}
