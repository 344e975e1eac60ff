// Helper of the service and plug-in stand-ins (not a Unity type): runs an SDK's answers on the next frame, after the
// calling method has returned, as the real SDKs answer later from their own threads. A hidden GameObject
// "[SDK callbacks]" (kept across scene loads) does it; a new one is made if the host's reset destroyed it, dropping
// the calls of the old world.
using System;
using System.Collections.Generic;
using UnityEngine;

internal class NextFrame : MonoBehaviour
{
    static NextFrame runner;
    static List<Action> waiting = new List<Action>();   // posted this frame
    static List<Action> due = new List<Action>();       // run in the next Update

    // The runner of the current world; compare with it to notice a reset.
    internal static NextFrame Runner()
    {
        if (runner == null)
        {
            waiting.Clear();
            due.Clear();
            GameObject go = new GameObject("[SDK callbacks]");
            DontDestroyOnLoad(go);
            runner = go.AddComponent<NextFrame>();
        }
        return runner;
    }

    internal static void Post(Action action)
    {
        Runner();
        waiting.Add(action);
    }

    void Update()
    {
        List<Action> run = due;
        due = new List<Action>();
        foreach (Action action in run) action();
    }

    void LateUpdate()
    {
        due.AddRange(waiting);
        waiting.Clear();
    }
}
