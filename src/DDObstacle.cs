using UnityEngine;

/// <summary>
/// 장애물 클래스.
/// </summary>
public class DDObstacle : DDThing
{
	/// <summary>
	/// 장애물 코드.
	/// </summary>
	[SerializeField] private ObstacleCodes m_obstacleCode;
	#region 프로퍼티
	/// <summary>
	/// 장애물 코드 프로퍼티.
	/// </summary>
	public ObstacleCodes ObstacleCode
	{
		get { return m_obstacleCode; }
	}
	#endregion

	#region 액션
	/// <summary>
	/// 충돌 당했을 때 처리.
	/// </summary>
	public void BeCollided()
	{
		// Being hit only deactivates the obstacle.
		m_gameObject.SetActive(false);
	}
	#endregion
}
