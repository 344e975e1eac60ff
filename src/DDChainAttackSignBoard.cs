/*
 * Column of chain-attack direction signs drawn from a fixed pool. Reset shows one sign per given
 * direction, starting at the first pool slot, and hides the rest. RemoveSign takes signs out of
 * the active list. StartScroll slides the whole board to a set local height. Reset also returns
 * the board to its local origin, so each round scrolls from the same start.
 */
using UnityEngine;
using System.Collections.Generic;

public class DDChainAttackSignBoard : MonoBehaviour
{
    public static DDChainAttackSignBoard Instance = null;

    [SerializeField]
    private DDChainAttackSign[] m_allSignList = null;

    private GameObject m_gameObject = null;
    private Transform m_transform = null;

    [SerializeField]
    private float m_signIntervalDistance = 10.0f;
    [SerializeField]
    private float m_scrollDistance = 100.0f;
    [SerializeField]
    private float m_scrollTime = 5.0f;

    private List<DDChainAttackSign> m_activeSignList = new List<DDChainAttackSign>();

    private void Awake()
    {
        Instance = this;

        m_gameObject = gameObject;
        m_transform = transform;

        for (int i = 0; i < m_allSignList.Length; ++i)
        {
            // Stacks the signs from the first one: with an interval of 10 and the first sign at y
            // 0, signs sit at 0, 10, 20 and so on, while x and z stay as placed.
            m_allSignList[i].transform.localPosition = new Vector3(m_allSignList[i].transform.localPosition.x, m_allSignList[0].transform.localPosition.y + (i * m_signIntervalDistance), m_allSignList[i].transform.localPosition.z);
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

    public void Reset(List<HorizontalDirections> directionList)
    {
        m_transform.localPosition = Vector3.zero;
        m_activeSignList.Clear();

        for (int i = 0; i < m_allSignList.Length; ++i)
        {
            // Directions beyond the pool size are dropped.
            if (i < directionList.Count)
            {
                m_allSignList[i].Activate();
                m_allSignList[i].SetSign(directionList[i]);
                m_activeSignList.Add(m_allSignList[i]);
            }
            else
            {
                m_allSignList[i].Deactivate();
            }
        }
    }

    public void RemoveSign(int idx)
    {
        // The index counts into the active list, so a removal shifts later signs down by one;
        // index 0 is always the first remaining sign.
        m_activeSignList[idx].Deactivate();
        m_activeSignList.RemoveAt(idx);
    }

    public void StartScroll()
    {
        iTween.Stop(m_gameObject);
        iTween.MoveTo(m_gameObject, iTween.Hash("y", m_scrollDistance,
                                                    "easetype", iTween.EaseType.linear,
                                                    "islocal", true,
                                                    "time", m_scrollTime));
    }
}
