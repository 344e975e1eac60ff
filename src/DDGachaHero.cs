using UnityEngine;

/// <summary>
/// 뽑기 기계의 용사 클래스.
/// </summary>
public class DDGachaHero : MonoBehaviour
{
	/// <summary>
	/// 다음 춤 시퀀스.
	/// </summary>
	public static int NextDanceSeq { set; get; }

	/// <summary>
	/// 몸통 메쉬 렌더러들.
	/// </summary>
	protected SkinnedMeshRenderer[] m_bodyRendererList;

	/// <summary>
	/// 시작 색상.
	/// </summary>
	protected Color m_orgColor;

	/// <summary>
	/// 애니메이터.
	/// </summary>
	private Animator m_animator;
	#region 유니티 콜백
	/// <summary>
	/// Awake 메소드. (최초 1회 초기화)
	/// </summary>
	private void Awake()
	{
		m_animator = GetComponent<Animator>();

		m_bodyRendererList = GetComponentsInChildren<SkinnedMeshRenderer>();
		// The color is read only if a skinned renderer exists; with none, m_orgColor stays at its
		// default.
		if (m_bodyRendererList != null && m_bodyRendererList.Length > 0)
		{
			m_orgColor = m_bodyRendererList[0].sharedMaterial.GetColor("_Color");
		}
	}
	#endregion

	#region 액션
	/// <summary>
	/// 춤 시작하기.
	/// </summary>
	public void StartDance(int danceSeq)
	{
		// The dance index is set before playing Idle, so the animator can pick the branch from it.
		m_animator.SetInteger("DanceSeq", danceSeq);
		m_animator.Play("Idle");
	}
	#endregion
}
