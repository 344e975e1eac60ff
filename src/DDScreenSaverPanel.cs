/*
 * Shows a screen saver panel that, once activated, moves a notice text to a random height between
 * two marker transforms at a fixed interval and closes when the left mouse button is held.
 */
using System.Collections;
using DanielLochner.Assets.SimpleScrollSnap;
using UnityEngine;
using UnityEngine.UI;

public class DDScreenSaverPanel : DDPanel 
{
    public static DDScreenSaverPanel Instance;

    [SerializeField]
    private Transform m_noticeTextTransform = null;
    [SerializeField]
    private Transform m_noticeMinPointTransform = null;
    [SerializeField]
    private Transform m_noticeMaxPointTransform = null;

    [SerializeField]
    private float m_noticeShowIntervalTime = 2;
    
    #region MonoBehaviour methods. 
    protected void Awake()
    {
        base.Awake();

        Instance = this;
    }

    protected void Update()
    {
        if (Input.GetMouseButton(0) == true)
        {
            Deactivate();
        }
    }
    #endregion
    
    #region Override methods.
    public override void Activate()
    {
        base.Activate();

        // Stopping earlier coroutines keeps repeated activations from running parallel relocation
        // loops.
        StopAllCoroutines();
        StartCoroutine(CoShowNotice());
    }

    #endregion

    #region Custom methods. 
    private IEnumerator CoShowNotice()
    {
        while (true)
        {
            // Only the local y changes, picked between the two markers' local y values; x and z
            // stay as they are.
            m_noticeTextTransform.localPosition = new Vector3(m_noticeTextTransform.localPosition.x, Random.Range(m_noticeMinPointTransform.localPosition.y, m_noticeMaxPointTransform.localPosition.y), m_noticeTextTransform.localPosition.z);
            yield return new WaitForSeconds(m_noticeShowIntervalTime);
        }
    }
    #endregion
}
