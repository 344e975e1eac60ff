/*
 * Base for short signs that pop in and fade out. Show enables the object, sets alpha to 1 at once
 * and scales from 1.5 times size over 0.2 seconds. After the delay it fades alpha to 0 over the
 * fade time, then deactivates the object. Start hides the object at first.
 */
using UnityEngine;
using UnityEngine.UI;

public class DDFadeSign : MonoBehaviour
{
    private GameObject m_gameObject = null;
    private Transform m_transform = null;

    [SerializeField]
    protected float m_fadeOutDelayTime = 0.5f;
    [SerializeField]
    protected float m_fadeOutTime = 1;


    /// <summary>
    /// Subclasses hide Awake with new and call base.Awake so these cached references still get set.
    /// </summary>
    protected void Awake()
    {
        m_gameObject = gameObject;
        m_transform = transform;
    }

    protected void Start()
    {
        m_gameObject.SetActive(false);
    }

    public void Show()
    {
        m_gameObject.SetActive(true);

        // Stopping tweens first lets a repeated Show restart the animation cleanly.
        iTween.Stop(m_gameObject, true);

        iTween.FadeTo(m_gameObject,
                      iTween.Hash("alpha", 1,
                                  "time", 0));

        m_transform.localScale = Vector3.one;
        iTween.ScaleFrom(m_gameObject,
                       iTween.Hash("x", 1.5f,
                                   "y", 1.5f,
                                   "time", 0.2f));

        iTween.FadeTo(m_gameObject,
                      iTween.Hash("alpha", 0,
                                  "easetype", iTween.EaseType.linear,
                                  "delay", m_fadeOutDelayTime,
                                  "oncompletetarget", m_gameObject,
                                  "oncomplete", "OnFadeOutCompleted",
                                  "time", m_fadeOutTime));
    }

    private void OnFadeOutCompleted()
    {
        m_gameObject.SetActive(false);
    }
}
