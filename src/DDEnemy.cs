using System.Collections;
using UnityEngine;

/// <summary>
/// 적 클래스.
/// </summary>
public class DDEnemy : DDActor
{
	/// <summary>
	/// 최소 데미지 텍스트 지점.
	/// </summary>
	[SerializeField] private Transform m_minDamageTextPointTransform;

	/// <summary>
	/// 최대 데미지 텍스트 지점.
	/// </summary>
	[SerializeField] private Transform m_maxDamageTextPointTransform;

	/// <summary>
	/// 무적 적인지.
	/// </summary>
	[SerializeField] private bool m_isNoHurtEnemy;

	/// <summary>
	/// 아이템이 배치될 지점.
	/// </summary>
	[SerializeField] private Transform m_itemDeployPointTransform;
	#region 유니티 콜백
	/// <summary>
	/// Awake 메소드. (최초 1회 초기화)
	/// </summary>
	new protected void Awake()
	{
		base.Awake();
	}

	/// <summary>
	/// Update 메소드. (매 프레임마다 갱신)
	/// </summary>
	new protected void Update()
	{
		base.Update();
	}
	#endregion

	#region 구현
	/// <summary>
	/// 재사용하기.
	/// </summary>
	public override DDThing Reset()
	{
		base.Reset();

		// Stops the shake and the scale tween left from the previous use before the actor is
		// reused.
		StopAllCoroutines();
		iTween.Stop(m_gameObject);

		// The integer Random.Range excludes its upper bound, so HP is 1 or 2.
		m_remainHp = Random.Range(1, 3);

		return this;
	}

	/// <summary>
	/// 등장할 때 처리.
	/// </summary>
	public override DDThing TakeOff()
	{
		base.TakeOff();

		// 대기 행위 즉시 재생하기.
		m_bodySprite.Play(m_actorCode.ToString() + "Idle");

		return this;
	}

	/// <summary>
	/// 죽을 때 처리.
	/// </summary>
	public override void Die()
	{
		base.Die();

		// 사망 이펙트 재생하기.
		DDEffectPool.Instance.GetEffect(EffectCodes.BombExplosion).Place(m_transform.position).Reset().TakeOff();

		Deactivate();
	}
	#endregion

	#region 액션
	/// <summary>
	/// 피해 입었을 때 처리.
	/// </summary>
	public void BeAttacked(float damage)
	{
		// 과일 등장 확률 판정...
		if (Random.Range(0, 100) < DDGameManager.Instance.FruitAppearPercentage)
		{
			DDItem item = null;
		}

		// 이펙트 떨어뜨리기.
		DDEffectPool.Instance.GetEffect(EffectCodes.HitDust).Place(m_itemDeployPointTransform.position).Reset().TakeOff();

		// 데미지 텍스트 사인 띄우기.
		DDTextSign textSign = DDTextSignPool.Instance.GetTextSign(TextSignTypes.EarningText);
		// The damage text lands at a random point inside the box between the min and max points on
		// each axis.
		textSign.Place(new Vector3(Random.Range(m_minDamageTextPointTransform.position.x, m_maxDamageTextPointTransform.position.x), Random.Range(m_minDamageTextPointTransform.position.y, m_maxDamageTextPointTransform.position.y), Random.Range(m_minDamageTextPointTransform.position.z, m_maxDamageTextPointTransform.position.z)));
		textSign.Reset();
		textSign.TakeOff(damage.ToString());

		// 모든 코루틴 중지하기.
		StopAllCoroutines();

		// 몸통 좌우 흔들기.
		StartCoroutine(CoShakeBody());

		// 팝 스케일 처리하기.
		m_transform.localScale = Vector3.one;
		iTween.ScaleFrom(m_gameObject, iTween.Hash("y", 1.2f, "time", 0.15f));

		// 무적 적이 아니라면...
		if (!m_isNoHurtEnemy)
		{
			// Each hit takes 1 HP whatever the damage value; only the text shows the damage.
			ReduceHp(1);
			// 죽었다면...
			if (!m_isAlive)
			{
				Die();
			}
		}
	}

	/// <summary>
	/// 몸 흔들기.
	/// </summary>
	protected IEnumerator CoShakeBody()
	{
		m_bodySpriteTransform.localPosition = m_bodySpriteOrgLocalPosition;
		// Five left-right cycles at 0.03 s per step take about 0.3 s in total.
		for (int cnt = 0; cnt < 5; cnt++)
		{
			yield return new WaitForSeconds(0.03f);
			m_bodySpriteTransform.localPosition = m_bodySpriteOrgLocalPosition + new Vector3(-DDGameManager.Instance.BodySpriteShakeDistanceWhenHit, 0, 0);
			yield return new WaitForSeconds(0.03f);
			m_bodySpriteTransform.localPosition = m_bodySpriteOrgLocalPosition + new Vector3(DDGameManager.Instance.BodySpriteShakeDistanceWhenHit, 0, 0);
		}
		m_bodySpriteTransform.localPosition = m_bodySpriteOrgLocalPosition;
	}
	#endregion
}
