using UnityEngine;

/// <summary>
/// Values follow declaration order from 0, so inserting a member shifts the numbers of all later
/// members.
/// </summary>
public enum GAActionCodes : int
{
	// worker actions
	UpgradeWorker,
	POINTS_DEPOSITED,
	POINTS_USED,
	POINTS_EARNED,

	// misc
	CONSTANT_REGISTERED,

	// etc
	OpenedPlayerUpgrade,
    OpenedBossAttack
}

public enum GACategoryCodes : int
{
	// miscellaneous actions
	MISC,
}

/// <summary>
/// LogScreen sends these names through ToString, so renaming a member changes the logged screen
/// name.
/// </summary>
public enum GAScreenCodes : int
{
	// 물리 버튼 이벤트의 경우 하드웨어 백버튼일 수도 있다
	// StartScene
	StartScene,
	MainScene,
    Exit
}

public class DDGAManager : MonoBehaviour 
{
	public static DDGAManager Instance = null;
	public Object googleAnalyticsPrefab;

	#region MonoBehaviour functions

	void Awake ()
	{ 
		Instance = this;
	}

	#endregion

	public void LogScreen( GAScreenCodes screenCode )
	{
		LogScreen( screenCode.ToString() );
	}

	public void LogScreen( string name )
	{
	}

	public void LogEvent( string category, string action, string eventLabel = "", long value = 0L )
	{
	}

	public void LogEvent( GACategoryCodes categoryCode, GAActionCodes actionCode, string eventLabel = "", long value = 0L )
	{
	}

	public void DispatchHits()
	{
	}

	public void Dispose()
	{
	}

	public void OnApplicationQuit ()
	{
	}
}
