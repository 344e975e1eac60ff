/*
 * Base UI panel. It caches its GameObject and Transform in Awake, can hide itself there, and
 * resets its rect on Activate. The refresh methods are empty hooks for subclasses.
 */
using UnityEngine;

/// <summary>
/// UI Panel
/// </summary>
public class DDPanel : MonoBehaviour
{
    [SerializeField]
    private bool m_disableOnAwake = false;

	protected GameObject m_gameObject = null;
    public GameObject ThisGameObject { get { return m_gameObject; } }

	protected Transform m_transform = null;
    public Transform ThisTransform { get { return m_transform; } }

    protected void Awake()
    {
        // These are cached before Deactivate can run below, because Activate and Deactivate use
        // them.
        m_gameObject = gameObject;
        m_transform = transform;

        if (m_disableOnAwake)
        {
            Deactivate();
        }
    }

    protected void Start()
    {

    }

    public virtual void Activate()
    {
        m_gameObject.SetActive(true);
        m_transform.localScale = Vector3.one;
        // Zeroing the offsets and size delta makes the rect match its anchors exactly. The
        // transform must be a RectTransform, or the casts throw.
        m_transform.localPosition = Vector3.zero;
        ((RectTransform)m_transform).offsetMin = Vector2.zero;
        ((RectTransform)m_transform).offsetMax = Vector2.zero;
        ((RectTransform)m_transform).sizeDelta = Vector2.zero;
    }

    public virtual void Deactivate()
    {
        m_gameObject.SetActive(false);
    }

    public virtual void RefreshAll()
    {
    }

    public virtual void Refresh()
    {
    }
}
