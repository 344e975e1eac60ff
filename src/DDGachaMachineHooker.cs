using System.Collections;
using UnityEngine;

/// <summary>
/// 뽑기 기계의 아이템 집게 클래스.
/// </summary>
public class DDGachaMachineHooker : MonoBehaviour
{
	/// <summary>
	/// 뽑기 기계 아이템 집게 참조.
	/// </summary>
	public static DDGachaMachineHooker Instance;

	/// <summary>
	/// 아이템 집게 베이스 지점.
	/// </summary>
	[SerializeField] private Transform m_hookerBaseTransform;

	/// <summary>
	/// 스윙 속도.
	/// </summary>
	[SerializeField] private float m_hookSwingSpeed = 10f;

	/// <summary>
	/// 발사 속도.
	/// </summary>
	[SerializeField] private float m_hookShotSpeed = 100f;

	/// <summary>
	/// 회수 속도.
	/// </summary>
	[SerializeField] private float m_hookReturnSpeed = 100f;

	/// <summary>
	/// 최대 스윙 각도.
	/// </summary>
	[SerializeField] private float m_maxHookSwingAngle = 180f;

	/// <summary>
	/// 최소 스윙 각도.
	/// </summary>
	[SerializeField] private float m_minHookSwingAngle;

	/// <summary>
	/// 아이템 집게 지점.
	/// </summary>
	[SerializeField] private Transform m_hookTransform;

	/// <summary>
	/// 아이템 집게에 붙어있는 충돌체.
	/// </summary>
	[SerializeField] private Collider2D m_hookCollider;

	/// <summary>
	/// 집게가 움직이는 방향.
	/// </summary>
	private HorizontalDirections m_swingDirection;

	/// <summary>
	/// 집게에 걸린 뽑기 아이템.
	/// </summary>
	private DDGachaItem m_hookedGachaItem;
	#region 유니티 콜백
	/// <summary>
	/// Awake 메소드. (최초 1회 초기화)
	/// </summary>
	private void Awake()
	{
		// Each Awake replaces the static reference, so only the last hooker to wake is reachable
		// through Instance.
		Instance = this;
	}
	#endregion
	#region 액션
	/// <summary>
	/// 집게 흔들 시작.
	/// </summary>
	public void StartSwing()
	{
		m_swingDirection = HorizontalDirections.Right;

		// Stops any running shoot or return loop first, so only one swing loop drives the hook.
		StopAllCoroutines();
		StartCoroutine(CoSwing());
	}
	#endregion

	#region 코루틴
	/// <summary>
	/// 흔들기.
	/// </summary>
	private IEnumerator CoSwing()
	{
		while (true)
		{
			// 스페이스 키가 눌리면...
			if (Input.GetKeyDown(KeyCode.Space))
			{
				// Shooting starts a new coroutine and ends this loop, so swinging and shooting
				// never run together.
				StartCoroutine(CoShoot());
				break;
			}
			// 흔들릴 방향이 왼쪽이면...
			if (m_swingDirection == HorizontalDirections.Left)
			{
				m_hookerBaseTransform.Rotate(0, 0, -m_hookSwingSpeed * Time.deltaTime);
				// 스윙 각도가 최소 각도보다 작으면...
				if (Mathf.DeltaAngle(m_minHookSwingAngle, m_hookerBaseTransform.localRotation.eulerAngles.z) < 0)
				{
					m_hookerBaseTransform.localRotation = Quaternion.Euler(0, 0, m_minHookSwingAngle);
					// Flips the direction by negating the enum's integer value, which relies on
					// Left and Right being opposite signs.
					m_swingDirection = (HorizontalDirections)((int)m_swingDirection * -1);
				}
			}
			// 흔들릴 방향이 오른쪽이면...
			else
			{
				m_hookerBaseTransform.Rotate(0, 0, m_hookSwingSpeed * Time.deltaTime);
				// 스윙 각도가 최대 각도보다 크면...
				if (Mathf.DeltaAngle(m_maxHookSwingAngle, m_hookerBaseTransform.localRotation.eulerAngles.z) > 0)
				{
					m_hookerBaseTransform.localRotation = Quaternion.Euler(0, 0, m_maxHookSwingAngle);
					m_swingDirection = (HorizontalDirections)((int)m_swingDirection * -1);
				}
			}
			yield return null;
		}
	}

	/// <summary>
	/// 발사하기.
	/// </summary>
	private IEnumerator CoShoot()
	{
		while (true)
		{
			// 집게가 발사 제한 범위 안에 있으면...
			if (m_hookTransform.position.x <= DDStageArea.Instance.HookLimitMaxPointTransform.position.x &&
			 m_hookTransform.position.x >= DDStageArea.Instance.HookLimitMinPointTransform.position.x &&
			 m_hookTransform.position.y >= DDStageArea.Instance.HookLimitMinPointTransform.position.y)
			{
				m_hookedGachaItem = null;
				// Moves along local x at m_hookShotSpeed per second, so with 100 and a 0.02 s
				// frame it advances 2 units.
				m_hookTransform.localPosition = new Vector3(m_hookTransform.localPosition.x + m_hookShotSpeed * Time.deltaTime, m_hookTransform.localPosition.y, m_hookTransform.localPosition.z);
			}
			else
			{
				break;
			}
			yield return null;
		}
		// The return begins only once the hook has left the limit box.
		StartCoroutine(CoReturn());
	}

	/// <summary>
	/// 돌아가기.
	/// </summary>
	private IEnumerator CoReturn()
	{
		while (true)
		{
			// 집게가 되돌아갈 곳에 도착했으면...
			if (m_hookTransform.localPosition.x <= 0)
			{
				m_hookTransform.localPosition = Vector3.zero;
				break;
			}
			m_hookTransform.localPosition = new Vector3(m_hookTransform.localPosition.x - m_hookReturnSpeed * Time.deltaTime, m_hookTransform.localPosition.y, m_hookTransform.localPosition.z);
			yield return null;
		}
		// After the return the swing loop restarts, keeping the direction it had when the hook was
		// shot.
		StartCoroutine(CoSwing());
	}
	#endregion
}
