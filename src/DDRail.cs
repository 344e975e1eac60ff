using UnityEngine;

/// <summary>
/// 철로 오브젝트.
/// </summary>
public class DDRail : DDThing
{
	/// <summary>
	/// 철로 코드.
	/// </summary>
	[SerializeField] protected RailCodes m_railCode;

	/// <summary>
	/// 속도.
	/// </summary>
	[SerializeField] private float m_speed;

	/// <summary>
	/// 길이를 구하기 위해 참조할 렌더러.
	/// </summary>
	[SerializeField] private Renderer m_rendererForLength;
	#region 프로퍼티
	/// <summary>
	/// 철로 코드 프로퍼티.
	/// </summary>
	public RailCodes RailCode
	{
		get { return m_railCode; }
	}

	/// <summary>
	/// 길이 프로퍼티.
	/// </summary>
	public float Length { set; get; }
	#endregion

	#region 유니티 콜백
	/// <summary>
	/// Awake 메소드. (최초 1회 초기화)
	/// </summary>
	protected void Awake()
	{
		base.Awake();

		// Length is read once here from the renderer's world bounds along z, so scaling the rail
		// after Awake does not update it.
		Length = m_rendererForLength.bounds.size.z;
	}

	/// <summary>
	/// Update 메소드. (매 프레임마다 갱신)
	/// </summary>
	protected void Update()
	{
		// Moves the rail toward negative local z at m_speed units per second; with m_speed 2 and a
		// 0.5 s frame it moves 1 unit.
		m_transform.Translate(0, 0, m_speed * -1 * Time.deltaTime);
	}
	#endregion

	#region 구현
	/// <summary>
	/// 등장할 때 처리.
	/// </summary>
	public override DDThing TakeOff()
	{
		base.TakeOff();

		return this;
	}
	#endregion
}
