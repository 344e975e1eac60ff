/*
 * Watches the tap rate. Each CheckTap call adds one to four counters, unless the question panel is
 * showing, in which case all four are cleared instead. A coroutine checks the counters over fixed,
 * back-to-back windows of 1 second, 1 minute, 5 minutes and 10 minutes, timed from Start. It
 * activates the question panel when any counter reaches its limit, then clears that counter.
 */
using UnityEngine;
using System.Collections;

public class DDAutoMouseDetector : MonoBehaviour
{
	public static DDAutoMouseDetector Instance = null;

	int m_tappedCountForSec = 0;
	int m_tappedCountForMin = 0;
	int m_tappedCountFor5Min = 0;
	int m_tappedCountFor10Min = 0;

	[SerializeField]
	int m_limitTapCountPerSec = 85;
	[SerializeField]
	int m_limitTapCountPerMin = 4800;
	[SerializeField]
	int m_limitTapCountPer5Min = 21000;
	[SerializeField]
	int m_limitTapCountPer10Min = 36000;

	void Awake() 
	{
		Instance = this;
	}

	void Start()
	{
		StartCoroutine(CoTapCountChecker());
	}

	public void CheckTap()
	{
		if (DDAutoMouseQuestionPanel.Instance.isActiveAndEnabled)
		{
			m_tappedCountForSec = 0;
			m_tappedCountForMin = 0;
			m_tappedCountFor5Min = 0;
			m_tappedCountFor10Min = 0;
			return;
		}

		m_tappedCountForSec++;
		m_tappedCountForMin++;
		m_tappedCountFor5Min++;
		m_tappedCountFor10Min++;
	}

	IEnumerator CoTapCountChecker()
	{
		while (true)
		{
			// The nested loops form the windows: 60 one-second checks make a minute, 5 minutes
			// make a 5-minute check, and 2 of those make a 10-minute check. The default limits
			// average 80, 70 and 60 taps per second.
			for (int cntFor10Min = 0; cntFor10Min < 2; cntFor10Min++)
			{
				for (int cntFor5Min = 0; cntFor5Min < 5; cntFor5Min++)
				{
					for (int cntForMin = 0; cntForMin < 60; cntForMin++)
					{
						yield return new WaitForSeconds(1);
						if (m_tappedCountForSec >= m_limitTapCountPerSec)
						{
							DDAutoMouseQuestionPanel.Instance.Activate();
						}
						m_tappedCountForSec = 0;
					}

					if (m_tappedCountForMin >= m_limitTapCountPerMin)
					{
						DDAutoMouseQuestionPanel.Instance.Activate();
					}
					m_tappedCountForMin = 0;
				}

				if (m_tappedCountFor5Min >= m_limitTapCountPer5Min)
				{
					DDAutoMouseQuestionPanel.Instance.Activate();
				}
				m_tappedCountFor5Min = 0;
			}

			if (m_tappedCountFor10Min >= m_limitTapCountPer10Min)
			{
				DDAutoMouseQuestionPanel.Instance.Activate();
			}
			m_tappedCountFor10Min = 0;
		}
	}
}
