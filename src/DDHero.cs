using UnityEngine;

/// <summary>
/// 용사 클래스.
/// </summary>
public class DDHero : DDActor
{
	/// <summary>
	/// 용사 참조.
	/// </summary>
	public static DDHero Instance;

	/// <summary>
	/// 용사 코드.
	/// </summary>
	[SerializeField] protected HeroCodes m_heroCode;

	/// <summary>
	/// 공격 시간.
	/// </summary>
	[SerializeField] private float m_attackTime;

	/// <summary>
	/// 남은 공격 시간.
	/// </summary>
	private float m_remainAttackTime;

	/// <summary>
	/// 탭 부스트 이펙트.
	/// </summary>
	[SerializeField] private GameObject m_tapBoostEffect;

	/// <summary>
	/// 타이핑 이펙트가 배치될 지점.
	/// </summary>
	[SerializeField] protected Transform m_typingEffectPointTransform;

	/// <summary>
	/// 타이핑 이펙트.
	/// </summary>
	[SerializeField] private DDEffect m_typingEffect;

	/// <summary>
	/// 더블 발사 지점 목록.
	/// </summary>
	[SerializeField] protected Transform[] m_doubleShotPointTransformList;

	/// <summary>
	/// 최소 발사 각도.
	/// </summary>
	[SerializeField] protected float m_minShotAngle;

	/// <summary>
	/// 최대 발사 각도.
	/// </summary>
	[SerializeField] protected float m_maxShotAngle;
	#region 프로퍼티
	/// <summary>
	/// 용사 코드 프로퍼티.
	/// </summary>
	public HeroCodes HeroCode
	{
		get { return m_heroCode; }
	}
	#endregion

	#region 유니티 콜백
	/// <summary>
	/// Awake 메소드. (최초 1회 초기화)
	/// </summary>
	new protected void Awake()
	{
		base.Awake();

		Instance = this;
	}

	/// <summary>
	/// Start 메소드. (Enable 상태에서 초기화)
	/// </summary>
	new protected void Start()
	{
		base.Start();

		m_tapBoostEffect.GetComponent<tk2dSpriteAnimator>().Play("Booster");
	}

	/// <summary>
	/// Update 메소드. (매 프레임마다 갱신)
	/// </summary>
	new protected void Update()
	{
		base.Update();

		if (!m_bodySprite.Playing)
		{
			// The clip name is built from the costume, so each costume needs a clip named
			// "Hero<costume>Idle".
			m_bodySprite.Play("Hero" + DDPlayerData.CurrentCostume + "Idle");
		}

		// 부스터가 작동 중이라면...
		if (DDMainScene.Instance.RemainBoosterTimeList[(int)BoosterTypes.TapEarningBooster] > 0)
		{
			// 탭 부스트 이펙트가 꺼져 있다면...
			if (m_tapBoostEffect.activeSelf == false)
			{
				m_tapBoostEffect.SetActive(true);
			}
		}
		// 부스터가 작동 중이지 않다면...
		else
		{
			// 탭 부스트 이펙트가 켜져 있다면...
			if (m_tapBoostEffect.activeSelf == true)
			{
				m_tapBoostEffect.SetActive(false);
			}
		}
	}
	#endregion

	#region 구현
	/// <summary>
	/// 재사용하기.
	/// </summary>
	public override DDThing Reset()
	{
		base.Reset();

		return this;
	}

	/// <summary>
	/// 등장했을 때 처리.
	/// </summary>
	public override DDThing TakeOff()
	{
		base.TakeOff();

		return this;
	}
	#endregion

	#region 액션
	/// <summary>
	/// 탭 보석으로 탭할 때 처리.
	/// </summary>
	public void Tap()
	{
		// Stop runs before Play so repeated taps restart the clip from the beginning.
		m_bodySprite.Stop();
		m_bodySprite.Play("Hero" + DDPlayerData.CurrentCostume + "Play");

		// 타이핑 이펙트 배치하기.
		DDEffectPool.Instance.GetEffect(m_typingEffect.EffectCode).Place(m_typingEffectPointTransform.position).Reset().TakeOff();
	}

	/// <summary>
	/// 의상 적용하기.
	/// </summary>
	public void ApplyCostume()
	{
		m_bodySprite.Stop();
	}
	#endregion
}
