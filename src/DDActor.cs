using UnityEngine;

/// <summary>
/// 행위자 클래스.
/// </summary>
public class DDActor : DDEntity
{
	/// <summary>
	/// 행위자 코드.
	/// </summary>
	[SerializeField] protected ActorCodes m_actorCode;

	/// <summary>
	/// 몸통의 중심이 되는 지점.
	/// </summary>
	[SerializeField] protected Transform m_bodyCenterPointTransform;

	/// <summary>
	/// 몸통 스프라이트.
	/// </summary>
	[SerializeField] protected tk2dSpriteAnimator m_bodySprite;

	/// <summary>
	/// 몸통 스프라이트의 트랜스폼.
	/// </summary>
	protected Transform m_bodySpriteTransform;

	/// <summary>
	/// 몸통의 스프라이트 원래 로컬 포지션.
	/// </summary>
	protected Vector3 m_bodySpriteOrgLocalPosition;

	/// <summary>
	/// 이륙한 위치.
	/// </summary>
	protected Vector3 m_takeOffPosition;

	/// <summary>
	/// 땅에 닿아 있는지.
	/// </summary>
	protected bool m_isGrounded;

	/// <summary>
	/// 텍스트 사인이 뜰 지점.
	/// </summary>
	[SerializeField] private Transform m_textSignPointTransform;

	/// <summary>
	/// 공격력.
	/// </summary>
	protected float m_attackPower;
	#region 프로퍼티
	/// <summary>
	/// 행위자 코드 프로퍼티.
	/// </summary>
	public ActorCodes ActorCode
	{
		get { return m_actorCode; }
	}

	/// <summary>
	/// 몸통 센터 지점의 높이 프로퍼티.
	/// </summary>
	public float BodyCenterHeight
	{
		get { return m_bodyCenterPointTransform.localPosition.y; }
	}

	/// <summary>
	/// 공격력 프로퍼티.
	/// </summary>
	public float AttackPower
	{
		set { m_attackPower = value; }
		get { return m_attackPower; }
	}

	/// <summary>
	/// 포지션 프로퍼티.
	/// </summary>
	public Vector3 Position
	{
		get { return m_transform.position; }
	}

	/// <summary>
	/// 앞면 방향 프로퍼티.
	/// </summary>
	public HorizontalDirections FrontSide
	{
		set
		{
			// 값이 왼쪽이라면...
			if (value == HorizontalDirections.Left)
			{
				// This setter turns the actor to plus or minus 90 degrees around y, while LookLeft
				// and LookRight use 180 and 0. The two conventions are not interchangeable.
				m_transform.rotation = Quaternion.Euler(new Vector3(0, -90, 0));
			}
			// 값이 오른쪽이라면...
			else
			{
				m_transform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
			}
		}
		get
		{
			// 앞면 방향이 왼쪽이면...
			if (m_transform.rotation.eulerAngles.y > 135) {
				return HorizontalDirections.Left;
			}
			return HorizontalDirections.Right;
		}
	}

	/// <summary>
	/// 위급 상황 프로퍼티.
	/// </summary>
	public virtual bool IsInCrisis
	{
		get { return false; }
	}
	#endregion

	#region 유니티 콜백
	/// <summary>
	/// Awake 메소드. (최초 1회 초기화)
	/// </summary>
	new protected void Awake()
	{
		base.Awake();

		// Caches the sprite transform and its starting local position so shakes can return to it.
		m_bodySpriteTransform = m_bodySprite.transform;
		m_bodySpriteOrgLocalPosition = m_bodySprite.transform.localPosition;
		m_bodyAnimator = GetComponent<Animator>();
	}

	/// <summary>
	/// Start 메소드. (Enable 상태에서 초기화)
	/// </summary>
	new protected void Start()
	{
		base.Start();
	}

	/// <summary>
	/// Update 메소드. (매 프레임마다 갱신)
	/// </summary>
	new protected void Update()
	{
		base.Update();
	}

	/// <summary>
	/// LateUpdate 메소드. (매 프레임마다 갱신, moveTo 이후 처리)
	/// </summary>
	protected void LateUpdate()
	{
	}
	#endregion

	#region 구현
	/// <summary>
	/// 재사용하기.
	/// </summary>
	public override DDThing Reset()
	{
		base.Reset();

		// The color and the untouchable state are reset on each reuse, so a pooled actor does not
		// keep a hit tint.
		RestoreBodyColor();
		ResetUntouchable();

		return this;
	}

	/// <summary>
	/// 등장할 때 처리.
	/// </summary>
	public override DDThing TakeOff()
	{
		base.TakeOff();

		// Recorded after base.TakeOff so it holds the position at the moment of appearing.
		m_takeOffPosition = ThisTransform.position;

		return this;
	}
	#endregion

	#region 방향 전환
	/// <summary>
	/// 왼쪽을 바라보게 하기.
	/// </summary>
	public void LookLeft()
	{
		m_transform.rotation = Quaternion.Euler(0, 180f, 0);
	}

	/// <summary>
	/// 오른쪽을 바라보게 하기.
	/// </summary>
	public void LookRight()
	{
		m_transform.rotation = Quaternion.Euler(0, 0, 0);
	}
	#endregion

	#region 색상 관련
	/// <summary>
	/// 몸통의 색상 변경하기.
	/// </summary>
	protected override void ChangeBodyColor(Color color, float restoreTime = 0)
	{
		base.ChangeBodyColor(color, restoreTime);

		if (m_bodySkinnedMeshRendererList != null)
		{
			// A property block tints each renderer without changing the shared material that other
			// actors use.
			MaterialPropertyBlock block = new MaterialPropertyBlock();
			block.SetColor(Shader.PropertyToID("_Color"), color);

			for (int i = 0; i < m_bodySkinnedMeshRendererList.Length; i++)
			{
				m_bodySkinnedMeshRendererList[i].SetPropertyBlock(block);
			}
		}
	}

	/// <summary>
	/// 몸통의 색상 되돌리기.
	/// </summary>
	protected override void RestoreBodyColor()
	{
		base.RestoreBodyColor();

		if (m_bodySkinnedMeshRendererList != null)
		{
			for (int i = 0; i < m_bodySkinnedMeshRendererList.Length; i++)
			{
				// Passing null removes the block, so the material's own color shows again.
				m_bodySkinnedMeshRendererList[i].SetPropertyBlock(null);
			}
		}
	}
	#endregion
}
