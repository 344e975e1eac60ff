/*
 * Singleton component with screen and event logging methods. The enum LogScreen forwards the
 * code's name to the string overload, and every other method body here is empty, so calls have no
 * effect.
 */
using UnityEngine;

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
