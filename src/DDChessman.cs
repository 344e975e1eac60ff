/*
 * Minimap marker that follows one actor's horizontal position each frame and hides while there is
 * no live target.
 */
using UnityEngine;

public class DDChessman : MonoBehaviour
{
    private DDActor m_targetActor = null;

    private GameObject m_gameObject = null;
    private Transform m_transform = null;

    public DDActor TargetActor
    {
        set
        {
            m_targetActor = value;
            // Uses the gameObject property rather than the cached field, which Awake may not have
            // filled yet if the object has never been active.
            gameObject.SetActive(true);
        }
    }
    public GameObject ThisGameObject
    {
        get
        {
            return m_gameObject;
        }
    }
    public Transform ThisTransform
    {
        get
        {
            return m_transform;
        }
    }

    private void Awake()
	{
		m_gameObject = gameObject;
		m_transform = transform;
	}

	private void Update ()
    {
        // Hidden whenever there is no target or it is dead (Update stops with it); setting a target shows
        // it again.
        if (m_targetActor != null && m_targetActor.IsAlive == true)
        {
            m_gameObject.SetActive(true);
            // Maps stage x to minimap x. With stage min 0, the target at 50, a rate of 0.1 and
            // minimap min x -20, the marker sits at -15. Its y stays at the minimap's min y.
            m_transform.localPosition = new Vector3(DDMiniMap.Instance.MiniMapLimitMinPoint.x + (m_targetActor.ThisTransform.position.x - DDStageArea.Instance.StageLimitMinPointTransform.position.x) * DDMiniMap.Instance.MiniMapDistanceRatePerStageWidth, DDMiniMap.Instance.MiniMapLimitMinPoint.y, 0);
        }
        else
        {
            m_gameObject.SetActive(false);
        }
	}
}
