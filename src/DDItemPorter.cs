using UnityEngine;

/// <summary>
/// 징표 운반자 클래스.
/// </summary>
public class DDItemPorter : DDThing
{
	/// <summary>
	/// 운반하기 전담 코드.
	/// </summary>
	[SerializeField] private ItemPorterCodes m_porterCode;

	/// <summary>
	/// 이동 속도.
	/// </summary>
	[SerializeField] private float m_moveSpeed = 1f;

	/// <summary>
	/// 리지드 바디 컴포넌트.
	/// </summary>
	private Rigidbody m_rigidbody;
	#region 프로퍼티
	/// <summary>
	/// 운반하기 전담 코드 프로퍼티.
	/// </summary>
	public ItemPorterCodes PorterCode
	{
		get { return m_porterCode; }
	}
	#endregion

	#region 유니티 콜백
	/// <summary>
	/// Awake 메소드. (최초 1회 초기화)
	/// </summary>
	protected void Awake()
	{
		base.Awake();

		m_rigidbody = GetComponent<Rigidbody>();
	}

	/// <summary>
	/// Update 메소드. (매 프레임마다 갱신)
	/// </summary>
	protected void Update()
	{
		// MovePosition moves along the porter's forward axis at m_moveSpeed units per second, e.g.
		// 1 unit per second at the default speed.
		m_rigidbody.MovePosition(m_transform.position + m_transform.forward * m_moveSpeed * Time.deltaTime);
	}
	#endregion

	#region 액션
	/// <summary>
	/// 공격 당했을 때 처리.
	/// </summary>
	public void BeAttacked()
	{
		// The combo is checked before the porter is deactivated.
		DDComboManager.Instance.CheckCombo();

		Die();
	}

	/// <summary>
	/// 죽을 때 처리.
	/// </summary>
	public void Die()
	{
		// Deactivating is all it takes for the pool to count this porter as free to reuse.
		m_gameObject.SetActive(false);
	}
	#endregion
}
