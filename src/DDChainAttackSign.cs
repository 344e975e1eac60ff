/*
 * One left or right arrow on the chain-attack board; the board shows, hides and points it through
 * these methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class DDChainAttackSign : MonoBehaviour
{
    private GameObject m_gameObject = null;
    private Transform m_transform = null;

    [SerializeField]
    private Image m_signImage = null;
    [SerializeField]
    private Sprite m_leftSignSprite = null;
    [SerializeField]
    private Sprite m_rightSignSprite = null;

	private void Awake()
	{
		m_gameObject = gameObject;
		m_transform = transform;
	}

    public void SetSign(HorizontalDirections direction)
    {
        // The image is recentred each time, so an earlier offset of the image does not carry over.
        m_signImage.transform.localPosition = Vector3.zero;

        // Any direction other than Left gets the right sprite.
        if (direction == HorizontalDirections.Left)
        {
            m_signImage.sprite = m_leftSignSprite;
        }
        else
        {
            m_signImage.sprite = m_rightSignSprite;
        }
    }

    public void Activate()
    {
        m_gameObject.SetActive(true);
    }

    public void Deactivate()
    {
        m_gameObject.SetActive(false);
    }

    public void Start()
    {

    }
}
