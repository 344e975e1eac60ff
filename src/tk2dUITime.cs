/*
 * Computes a UI frame delta that is not affected by Time.timeScale; each Update measures real time
 * against the value stored by Init or by the previous Update.
 */
using UnityEngine;

public static class tk2dUITime
{
    private static float _deltaTime = 0.016666668f;
    private static double lastRealTime = 0;

    public static float deltaTime { get { return _deltaTime; } }

    public static void Init()
    {
        lastRealTime = Time.realtimeSinceStartup;
        _deltaTime = Time.maximumDeltaTime;
    }

    public static void Update()
    {
		double realTime = Time.realtimeSinceStartup;
		if (Time.timeScale < 0.001f) // Consider it paused
		{
			// While the game is paused, the real elapsed time is used, capped at 1/15 s (about
			// 0.067 s).
			_deltaTime = Mathf.Min(1.0f / 15.0f, (float)(realTime - lastRealTime));
		}
		else
		{
			_deltaTime = Time.deltaTime / Time.timeScale;
		}
		lastRealTime = realTime;
    }
}
