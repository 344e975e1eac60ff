// Stands in for UnityEngine.Component and UnityEngine.Behaviour: what every component carries.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;

        public Transform transform => m_gameObject.m_transform;
        public GameObject gameObject => m_gameObject;
        internal override string GetName() => m_gameObject.m_name;
        internal override void SetName(string value) { m_gameObject.m_name = value; }

        public T GetComponent<T>() => m_gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => m_gameObject.GetComponentsInChildren<T>();

        public T GetComponentInChildren<T>()
        {
            T[] all = m_gameObject.GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default;
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.m_parent)
                if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent<T>() is T found && found != null) return found;
            return default;
        }

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
            => m_gameObject.SendMessageUpwards(methodName, value, options);
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        public bool enabled
        {
            get => m_enabled;
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                if (this is MonoBehaviour mb) Runtime.EnabledChanged(mb);
            }
        }

        public bool isActiveAndEnabled => m_enabled && m_gameObject.activeInHierarchy
            && (!(this is MonoBehaviour mb) || mb.m_onEnabled);
    }
}
