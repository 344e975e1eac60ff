/*
 * Shows localized tips one at a time as a scrolling text line. Start fills the list from numbered
 * keys, and adds a coupon tip when one is registered. It then runs a loop that waits the interval,
 * picks a random tip and moves the text from the start x to the end x over the show time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DDTipManager : MonoBehaviour
{
    public static DDTipManager Instance;

    public int m_tipCount;
    public Text m_tipText;
    public float m_tipStartX;
    public float m_tipEndX;
    public float m_tipShowTime = 10f;
    public float m_tipIntervalTime = 20f;

    List<string> m_tipList = new List<string> ();

    private void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    private void Start()
    {
        m_tipText.text = string.Empty;
        for (int i = 0; i < m_tipCount; i++) {
            // Keys are zero-padded to two digits, so i = 3 gives "Tip.03".
            m_tipList.Add (DDLocalizationManager.GetText("Tip." + i.ToString().PadLeft(2, '0')));
        }
        if (DDGameManager.Instance.IsEventCouponRegistered) {
            m_tipList.Add (DDLocalizationManager.GetText("TipPanel.EventCouponRegistered"));
        }
        StartCoroutine(CoTipShow());
    }

    IEnumerator CoTipShow()
    {
        while (true)
        {
            yield return new WaitForSeconds(m_tipIntervalTime);
            m_tipText.text = m_tipList[Random.Range(0, m_tipList.Count)];
            iTween.Stop(m_tipText.gameObject);
            yield return null;
            m_tipText.transform.localPosition = new Vector3(m_tipStartX, 0f, 0f);
            iTween.MoveTo(m_tipText.gameObject, iTween.Hash("x", m_tipEndX, "islocal", true, "easetype", iTween.EaseType.linear, "time", m_tipShowTime));
            // Each cycle lasts the interval plus the show time, so the defaults give 20 + 10 = 30
            // seconds.
            yield return new WaitForSeconds(m_tipShowTime);
        }
    }
}
