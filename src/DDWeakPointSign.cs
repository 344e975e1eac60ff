using UnityEngine;

/// <summary>
/// Marker for a weak point, with cached references to its game object and transform.
/// </summary>
public class DDWeakPointSign : MonoBehaviour
{
	protected GameObject m_gameObject;

	// Transform caching
	protected Transform m_transform;

	[SerializeField]
	private tk2dSprite m_signSprite;

	public GameObject ThisGameObject
	{
		get { return m_gameObject; }
	}

	public Transform ThisTransform
	{
		get { return m_transform; }
	}

	// Called when object became enable
	private void Awake()
	{
		// Get game object
		m_gameObject = gameObject;

		// Caching transform
		m_transform = transform;
	}

	// Called when release from target
	public void OnReleaseFromTarget()
	{
		// Deactivates the whole object, unlike Hide which only hides the sprite.
		m_gameObject.SetActive(false);
	}

	// Show
	public void Show()
	{
		// Show and Hide toggle only the sprite child, so the marker itself stays active.
		m_signSprite.gameObject.SetActive(true);
	}

	// Hide
	public void Hide()
	{
		m_signSprite.gameObject.SetActive(false);
	}
}
