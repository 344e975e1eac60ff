// The host's hooks: what Unity's player does for a built game (scenes, prefab assets, frames, input, pause).
// The host program and the tests call these; they are not Unity API.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static float FrameDelta = 1f / 30f;
        public static string PlayerPrefsPath;

        public static void RegisterScene(string name, Action build) => Runtime.s_scenes[name] = build;

        public static GameObject CreatePrefab(string resourcesPath, Func<GameObject> build)
        {
            bool was = Runtime.s_assetMode;
            Runtime.s_assetMode = true;
            GameObject root;
            try { root = build(); }
            finally { Runtime.s_assetMode = was; }
            if (resourcesPath != null) Resources.s_prefabs[resourcesPath] = root;
            return root;
        }

        public static void LoadScene(string name) => Runtime.LoadSceneNow(name);
        public static void RunFrame() => Runtime.RunFrame();
        public static void PressKey(KeyCode key) => Input.PressKey(key);
        public static void SetMouseButton(int button, bool down, Vector3 screenPosition) => Input.SetMouseButton(button, down, screenPosition);
        public static void SendApplicationPause(bool paused) => Runtime.SendAll("OnApplicationPause", paused);
        public static IEnumerable<GameObject> SceneObjects => Runtime.s_objects.Where(o => !o.m_destroyed).ToArray();
        public static void Reset() => Runtime.Reset();
        public static IEnumerable<Delegate> Listeners(UnityEngine.Events.UnityEvent e) => e.m_calls.ToArray();
    }
}
