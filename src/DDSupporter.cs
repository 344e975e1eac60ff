using UnityEngine;

/// <summary>
/// 지원자 클래스.
/// </summary>
public class DDSupporter : DDActor
{
	/// <summary>
	/// 발사 지점.
	/// </summary>
	[SerializeField] protected Transform m_shotPointTransform;

	/// <summary>
	/// 지원자 부대 번호.
	/// </summary>
	private int m_supporterIdx;

	/// <summary>
	/// 남은 공격 주기 시간.
	/// </summary>
	private float m_remainAttackIntervalTime;

	#region 유니티 콜백
	/// <summary>
	/// Update 메소드. (매 프레임마다 갱신)
	/// </summary>
	new protected void Update()
	{
		base.Update();

		// The timer keeps falling below zero, since nothing here resets it.
		m_remainAttackIntervalTime -= Time.deltaTime;

		// Idle plays again whenever no clip is running, so a one-shot clip falls back to idle when
		// it ends.
		if (!m_bodySprite.Playing)
		{
			m_bodySprite.Play("Supporter00Idle");
		}
	}
	#endregion

	#region 액션
	/// <summary>
	/// 지원자 부대 번호 설정하기.
	/// </summary>
	public void SetSupporterIdx(int idx)
	{
		m_supporterIdx = idx;
	}

	#endregion
}
