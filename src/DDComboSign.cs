/*
 * Combo counter sign. ShowComboSign displays the count, pops the sign from 1.5 times size over 0.2
 * seconds, holds it for half a second, then fades it out over the fade time and deactivates it
 * when the fade completes. Start hides it until its first use.
 */
using UnityEngine;
using UnityEngine.UI;

public class DDComboSign : MonoBehaviour
{
    public static DDComboSign Instance = null;

    [SerializeField]
    private Text m_comboCountText = null;
    [SerializeField]
    private Image m_comboSignImage = null;

    private GameObject m_gameObject = null;
    private Transform m_transform = null;

    [SerializeField]
    private float m_fadeOutTime = 1;


    private void Awake()
    {
        Instance = this;
        m_gameObject = gameObject;
        m_transform = transform;
    }

    private void Start()
    {
        m_gameObject.SetActive(false);
    }

    public void ShowComboSign(int comboCount)
    {
        m_gameObject.SetActive(true);
        m_comboCountText.text = comboCount.ToString();

        // Stopping running tweens, children included, lets a new combo restart the animation
        // instead of stacking with a fade already under way.
        iTween.Stop(m_gameObject, true);

        iTween.FadeTo(m_gameObject,
                      iTween.Hash("alpha", 1,
                                  "time", 0));

        // ScaleFrom animates back to the current scale, so the scale is reset first in case an
        // earlier pop was interrupted.
        m_transform.localScale = Vector3.one;
        iTween.ScaleFrom(m_gameObject,
                       iTween.Hash("x", 1.5f,
                                   "y", 1.5f,
                                   "time", 0.2f));

        iTween.FadeTo(m_gameObject,
                      iTween.Hash("alpha", 0,
                                  "easetype", iTween.EaseType.linear,
                                  "delay", 0.5f,
                                  "oncompletetarget", m_gameObject,
                                  "oncomplete", "OnFadeOutCompleted",
                                  "time", m_fadeOutTime));
    }

    private void OnFadeOutCompleted()
    {
        m_gameObject.SetActive(false);
    }
}
