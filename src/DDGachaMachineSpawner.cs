using System.Collections;
using UnityEngine;

/// <summary>
/// 뽑기 기계 아이템 스포너 클래스.
/// </summary>
public class DDGachaMachineSpawner : MonoBehaviour
{
	/// <summary>
	/// 뽑기 기계 아이템 스포너 참조.
	/// </summary>
	public static DDGachaMachineSpawner Instance;

	#region 유니티 콜백
	/// <summary>
	/// Awake 메소드. (최초 1회 초기화)
	/// </summary>
	private void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Start 메소드. (Enable 상태에서 초기화)
	/// </summary>
	private void Start()
	{
		// The loop only waits half a second per pass and spawns nothing.
		StartCoroutine(CoSpawn());
	}
	#endregion

	#region 코루틴
	/// <summary>
	/// 아이템 스폰하기.
	/// </summary>
	private IEnumerator CoSpawn()
	{
		while (true)
		{
			yield return new WaitForSeconds(0.5f);
		}
	}
	#endregion
}
