// Stands in for UnityEngine.Object: names, Instantiate (deep clone of a hierarchy), Destroy, DontDestroyOnLoad
// and Unity's null semantics (a destroyed object equals null).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

#pragma warning disable SYSLIB0050 // Unity's serialization rules read the [Serializable]/[NonSerialized] flags

namespace UnityEngine
{
    public class Object
    {
        internal string m_name = "";
        internal bool m_destroyed;      // destroyed at the end of a frame: equals null from then on
        internal bool m_destroyPending; // Destroy was called this frame

        public string name { get => GetName(); set => SetName(value); }
        internal virtual string GetName() => m_name;
        internal virtual void SetName(string value) { m_name = value; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_destroyed;

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            return xn || yn ? xn && yn : ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object exists) => !IsNull(exists);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && m_destroyed;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => $"{name} ({GetType().FullName})";

        public static Object Instantiate(Object original) => Clone(original, null);
        public static Object Instantiate(Object original, Transform parent) => Clone(original, parent);
        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null);

        public static void Destroy(Object obj)
        {
            if (IsNull(obj) || obj.m_destroyPending) return;
            obj.m_destroyPending = true;
            Runtime.s_pendingDestroy.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.m_dontDestroy = true;
        }

        // ---- cloning ----

        static Object Clone(Object original, Transform parent)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                // An original that is not a GameObject, such as a ScriptableObject, is copied
                // shallowly, so its reference-type fields stay shared and its name gets no
                // "(Clone)". Unity copies serialized data deeply and appends "(Clone)".
                Object copy = (Object)original.MemberwiseClone();
                copy.m_destroyPending = false;
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(source, map);
            root.m_name = source.m_name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform))
                    CopyFields(c, (Component)pair.Value, map, 0);
            if (parent != null) root.transform.SetParent(parent, false);
            Runtime.Created(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            Transform st = source.transform;
            var go = new GameObject(source.m_name, st is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            go.m_activeSelf = source.m_activeSelf;
            go.m_layer = source.m_layer;
            map[source] = go;
            Transform t = go.transform;
            map[st] = t;
            t.m_localPosition = st.m_localPosition;
            t.m_localRotation = st.m_localRotation;
            t.m_localScale = st.m_localScale;
            if (st is RectTransform sr) ((RectTransform)t).CopyFrom(sr);
            foreach (Component c in source.m_components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)copy).m_enabled = b.m_enabled;
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in st.m_children)
            {
                GameObject cg = CloneTree(child.gameObject, map);
                cg.transform.m_parent = t;
                t.m_children.Add(cg.transform);
            }
            return go;
        }

        // Copies the serialized fields (public or [SerializeField], not [NonSerialized]) from a to b.
        static void CopyFields(object a, object b, Dictionary<Object, Object> map, int depth)
        {
            if (depth > 10) return; // Unity's serialization depth limit
            for (Type t = a.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerialized(f)) f.SetValue(b, CopyValue(f.GetValue(a), map, depth));
        }

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
            return IsSerializableType(f.FieldType);
        }

        static bool IsSerializableType(Type t)
        {
            // Nested containers such as List<List<int>> or jagged arrays pass this check and are
            // copied into clones. Unity's serializer skips them.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.Namespace != null && t.Namespace.StartsWith("UnityEngine") && t.IsValueType) return true;
            return !typeof(Delegate).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface
                && (t.Attributes & TypeAttributes.Serializable) != 0 && (t.Namespace == null || !t.Namespace.StartsWith("System"));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                // A null field stays null in the clone. Unity's serializer gives null serialized
                // fields of array, List or [Serializable] class type a new empty value.
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _: return v;
                case Array arr:
                    var na = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                    for (int i = 0; i < arr.Length; i++) na.SetValue(CopyValue(arr.GetValue(i), map, depth), i);
                    return na;
                case IList list when v.GetType().IsGenericType:
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object e in list) nl.Add(CopyValue(e, map, depth));
                    return nl;
                case UnityEngine.Events.UnityEvent ev:
                    return ev.CloneFor(map);
            }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum) return v;
            if (t.Namespace != null && t.Namespace.StartsWith("UnityEngine") && t.IsValueType) return v;
            // The copy keeps the value's runtime type, so a subclass instance stays a subclass.
            // Unity serializes by the field's declared type and drops the subclass part.
            object copy = Activator.CreateInstance(t, true);
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }
    }
}
