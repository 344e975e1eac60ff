using UnityEngine;

/// <summary>
/// Base of every pooled scene object (entities, effects, text signs, rails...). Caches its
/// GameObject and Transform; Place/Reset/TakeOff return this so calls can be chained.
/// </summary>
public abstract class DDThing : MonoBehaviour
{
    protected GameObject m_gameObject = null;
    public GameObject ThisGameObject { get { return m_gameObject; } }

    protected Transform m_transform = null;
    public Transform ThisTransform { get { return m_transform; } }

    protected bool m_isAlive = true;
    public bool IsAlive { get { return m_isAlive; } }

    #region 유니티 콜백
    protected void Awake()
    {
        m_gameObject = gameObject;
        m_transform = transform;
    }

    protected void Start()
    {
    }
    #endregion

    #region 구현
    /// <summary>
    /// A zero quaternion (default) keeps the current rotation; with a parent and isLocal the
    /// position and rotation are local to it.
    /// </summary>
    public virtual DDThing Place(Vector3 position, Quaternion rotation = new Quaternion(),
        Transform parent = null, bool isLocal = false)
    {
        bool keepRotation = rotation.Equals(new Quaternion());

        if (parent != null)
            m_transform.SetParent(parent, false);

        if (isLocal)
        {
            m_transform.localPosition = position;
            if (!keepRotation)
                m_transform.localRotation = rotation;
        }
        else
        {
            m_transform.position = position;
            if (!keepRotation)
                m_transform.rotation = rotation;
        }

        return this;
    }

    /// <summary>
    /// 재사용하기: alive again.
    /// </summary>
    public virtual DDThing Reset()
    {
        m_isAlive = true;

        return this;
    }

    /// <summary>
    /// 등장하기: shows the object.
    /// </summary>
    public virtual DDThing TakeOff()
    {
        m_gameObject.SetActive(true);

        return this;
    }

    /// <summary>
    /// Hides the object; the pools hand out inactive things again.
    /// </summary>
    public void Deactivate()
    {
        m_isAlive = false;
        m_gameObject.SetActive(false);
    }
    #endregion
}
