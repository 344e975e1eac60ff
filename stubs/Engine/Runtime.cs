// Stands in for Unity's player loop (internal): object registry, waking (Awake/OnEnable/Start), the frame
// (Update, coroutines, Invoke, LateUpdate), end-of-frame Destroy and scene loading, messages called by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Runtime
    {
        internal static int s_frame;
        internal static bool s_loading, s_assetMode;
        internal static string s_sceneName = "", s_pendingScene;
        internal static readonly List<GameObject> s_objects = new List<GameObject>();       // scene objects, creation order
        internal static readonly List<Component> s_components = new List<Component>();     // their components, creation order
        internal static readonly List<Object> s_pendingDestroy = new List<Object>();
        internal static readonly List<(MonoBehaviour target, string method, float time)> s_invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> s_messages = new Dictionary<(Type, string), MethodInfo>();

        internal static void Register(GameObject go)
        {
            go.m_isAsset = s_assetMode;
            if (s_assetMode) return;
            go.m_loadingPending = s_loading;
            s_objects.Add(go);
        }

        internal static void Register(Component c)
        {
            if (!c.m_gameObject.m_isAsset) s_components.Add(c);
        }

        internal static bool CanWake(GameObject go) => !go.m_isAsset && !go.m_loadingPending && !go.m_destroyed && go.activeInHierarchy;

        // ---- messages ----

        // The most derived declaration of a message (private ones too), walking the type chain; among overloads
        // the one taking the argument (or none) is preferred.
        internal static MethodInfo FindMessage(Type type, string name, bool withArg = false)
        {
            if (s_messages.TryGetValue((type, name + withArg), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int n = m.GetParameters().Length;
                    if (m.Name != name || n > 1 || m.IsGenericMethodDefinition) continue;
                    if (found == null || n == (withArg ? 1 : 0)) found = m;
                }
            return s_messages[(type, name + withArg)] = found;
        }

        internal static object Call(MonoBehaviour b, string name, object arg = null)
        {
            MethodInfo m = FindMessage(b.GetType(), name, arg != null);
            if (m == null) return null;
            try { return m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            catch (ArgumentException e) { LogException(e); }
            return null;
        }

        internal static void LogError(string message) => Console.Error.WriteLine(message);
        internal static void LogException(Exception e) => Console.Error.WriteLine(e);

        internal static void SendAll(string name, object arg = null)
        {
            foreach (Component c in s_components.ToArray())
                if (c is MonoBehaviour b && b.m_awoken && !b.m_destroyed && b.m_gameObject.activeInHierarchy) Call(b, name, arg);
        }

        // ---- waking, enabling, disabling ----

        internal static void Wake(List<MonoBehaviour> list)
        {
            // Every Awake in the list runs before any OnEnable. Unity calls each behaviour's
            // OnEnable right after its own Awake, so there one behaviour's OnEnable can come
            // before another's Awake.
            foreach (MonoBehaviour b in list)
                if (!b.m_awoken && !b.m_destroyed && CanWake(b.m_gameObject)) { b.m_awoken = true; Call(b, "Awake"); }
            foreach (MonoBehaviour b in list)
                if (b.m_awoken && b.m_enabled && !b.m_onEnabled && !b.m_destroyed && CanWake(b.m_gameObject)) { b.m_onEnabled = true; Call(b, "OnEnable"); }
        }

        static void Disable(MonoBehaviour b)
        {
            if (!b.m_onEnabled) return;
            b.m_onEnabled = false;
            Call(b, "OnDisable");
        }

        // Behaviours of go and of its children that are active themselves.
        static void CollectActive(GameObject go, List<MonoBehaviour> list)
        {
            foreach (Component c in go.m_components) if (c is MonoBehaviour b && !b.m_destroyed) list.Add(b);
            foreach (Transform child in go.m_transform.m_children.ToArray())
                if (child.gameObject.m_activeSelf) CollectActive(child.gameObject, list);
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            if (go.m_isAsset || go.m_loadingPending || go.m_destroyed || go.activeInHierarchy == wasActive) return;
            var list = new List<MonoBehaviour>();
            CollectActive(go, list);
            if (!wasActive) { Wake(list); return; }
            foreach (MonoBehaviour b in list) { Disable(b); b.StopAllCoroutines(); }
        }

        internal static void EnabledChanged(MonoBehaviour b)
        {
            if (!b.m_enabled) Disable(b);
            else if (b.m_awoken && !b.m_onEnabled && CanWake(b.m_gameObject)) { b.m_onEnabled = true; Call(b, "OnEnable"); }
        }

        // A new clone (Instantiate) wakes at once when active, outside loading.
        internal static void Created(GameObject root)
        {
            if (!CanWake(root)) return;
            var list = new List<MonoBehaviour>();
            CollectActive(root, list);
            Wake(list);
        }

        // ---- the frame ----

        internal static void RunFrame()
        {
            s_frame++;
            Time.Advance();
            Input.BeginFrame();
            for (int i = 0; i < s_components.Count; i++)
                if (s_components[i] is MonoBehaviour b && !b.m_started && b.m_onEnabled && !b.m_destroyed)
                {
                    b.m_started = true;
                    if (Call(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
                }
            // This frame calls no FixedUpdate, unlike Unity's player loop.
            ForStarted("Update");
            for (int i = 0; i < s_components.Count; i++)
                if (s_components[i] is MonoBehaviour b && b.m_coroutines.Count > 0 && !b.m_destroyed)
                {
                    foreach (Coroutine c in b.m_coroutines.ToArray())
                        if (!c.m_done && c.Ready) c.Step();
                    b.m_coroutines.RemoveAll(c => c.m_done);
                }
            // A method name that FindMessage cannot resolve is skipped without any message,
            // whereas Unity logs an error for an Invoke it cannot call.
            foreach (var inv in s_invokes.ToArray())
                if (inv.time <= Time.time && s_invokes.Remove(inv) && !inv.target.m_destroyed) Call(inv.target, inv.method);
            ForStarted("LateUpdate");
            ProcessDestroys();
            if (s_pendingScene != null)
            {
                string scene = s_pendingScene;
                s_pendingScene = null;
                LoadSceneNow(scene);
            }
        }

        static void ForStarted(string message)
        {
            for (int i = 0; i < s_components.Count; i++)
                if (s_components[i] is MonoBehaviour b && b.m_started && b.m_onEnabled && !b.m_destroyed) Call(b, message);
        }

        // ---- destroying ----

        internal static void ProcessDestroys()
        {
            while (s_pendingDestroy.Count > 0)
            {
                Object[] list = s_pendingDestroy.ToArray();
                s_pendingDestroy.Clear();
                foreach (Object o in list)
                {
                    if (o.m_destroyed) continue;
                    // Destroying a Transform is ignored silently here. Unity logs an error telling
                    // the caller to destroy the GameObject instead.
                    if (o is GameObject go) DestroyNow(go);
                    else if (o is Component c) { if (!(c is Transform)) DestroyComponent(c); }
                    else o.m_destroyed = true;
                }
            }
            Compact();
        }

        static void CollectAll(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.m_transform.m_children) CollectAll(child.gameObject, list);
        }

        internal static void DestroyNow(GameObject root)
        {
            if (root.m_isAsset) { LogError("Destroying assets is not permitted to avoid data loss."); return; }
            var gos = new List<GameObject>();
            CollectAll(root, gos);
            foreach (GameObject go in gos)
                foreach (Component c in go.m_components.ToArray()) if (c is MonoBehaviour b) Disable(b);
            foreach (GameObject go in gos)
                foreach (Component c in go.m_components.ToArray()) if (c is MonoBehaviour b && b.m_awoken) Call(b, "OnDestroy");
            foreach (GameObject go in gos)
            {
                go.m_destroyed = true;
                foreach (Component c in go.m_components) { c.m_destroyed = true; (c as MonoBehaviour)?.StopAllCoroutines(); }
            }
            root.m_transform.m_parent?.m_children.Remove(root.m_transform);
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour b)
            {
                Disable(b);
                if (b.m_awoken) Call(b, "OnDestroy");
                b.StopAllCoroutines();
            }
            c.m_destroyed = true;
            c.m_gameObject.m_components.Remove(c);
        }

        static void Compact()
        {
            s_objects.RemoveAll(o => o.m_destroyed);
            s_components.RemoveAll(c => c.m_destroyed);
            s_invokes.RemoveAll(i => i.target.m_destroyed);
        }

        // ---- scenes ----

        internal static bool HasScene(string name)
        {
            if (name != null && s_scenes.ContainsKey(name)) return true;
            LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            return false;
        }

        internal static void LoadSceneNow(string name)
        {
            if (!HasScene(name)) return;
            foreach (GameObject go in s_objects.ToArray())
                if (go.m_transform.m_parent == null && !go.m_dontDestroy && !go.m_destroyed) DestroyNow(go);
            Compact();
            s_sceneName = name;
            s_loading = true;
            try { s_scenes[name](); }
            finally { s_loading = false; }
            var list = new List<MonoBehaviour>();
            foreach (Component c in s_components)
                if (c is MonoBehaviour b && b.m_gameObject.m_loadingPending) list.Add(b);
            foreach (GameObject go in s_objects) go.m_loadingPending = false;
            Wake(list);
        }

        internal static void Reset()
        {
            foreach (GameObject go in s_objects) { go.m_destroyed = true; foreach (Component c in go.m_components) c.m_destroyed = true; }
            foreach (GameObject go in Resources.s_prefabs.Values) go.m_destroyed = true;
            s_objects.Clear(); s_components.Clear(); s_pendingDestroy.Clear(); s_invokes.Clear(); s_scenes.Clear();
            s_frame = 0; s_loading = s_assetMode = false; s_sceneName = ""; s_pendingScene = null;
            Resources.s_prefabs.Clear();
            Time.Reset(); Input.Reset(); Screen.Reset(); PlayerPrefs.Reset();
        }
    }
}
