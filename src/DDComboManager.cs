using UnityEngine;

public class DDComboManager : MonoBehaviour
{
	public static DDComboManager Instance = null;

	[SerializeField]
	float m_comboWaitTime = 1f; // 콤보 유지 대기시간

	int m_comboCount = 0;
	int m_maxComboCount = 0;
	float m_remainWaitTime = 0;

	void Awake()
	{
		Instance = this;
	}

	void Start () 
	{
		Reset();
	}

	/// <summary>
	/// The combo ends when no CheckCombo arrives within m_comboWaitTime; m_maxComboCount is kept.
	/// </summary>
	void Update()
	{
		// 남은 시간동안 콤보 이펙트 안나오면 콤보 리셋
		m_remainWaitTime -= Time.deltaTime;
		if (m_remainWaitTime < 0) {
			m_comboCount = 0;
		}
	}

	/// <summary>
	/// Only clears the timer; the count drops to 0 on the next Update.
	/// </summary>
	public void Reset()
	{
		m_remainWaitTime = 0;
	}

	public void CheckCombo()
	{
		m_comboCount++;
		m_maxComboCount = Mathf.Max(m_comboCount, m_maxComboCount);

		m_remainWaitTime = m_comboWaitTime;

		// 콤보 중이면 V 자 표시를 실시한다 (UI 업데이트)
		if (m_comboCount > 1) {
			// The sign starts from the second hit of a chain.
			DDComboSign.Instance.ShowComboSign(m_comboCount);
		}
	}
}
