using UnityEngine;

/// <summary>
/// 스테이지 구역 클래스.
/// </summary>
public class DDStageArea : MonoBehaviour
{
	/// <summary>
	/// 스테이지 구역 참조.
	/// </summary>
	public static DDStageArea Instance;

	/// <summary>
	/// 플레이어 용사가 소환되는 지점.
	/// </summary>
	[SerializeField] protected Transform m_playerHeroSpawnPointTransform;

	/// <summary>
	/// 적이 소환되는 지점 목록.
	/// </summary>
	[SerializeField] private Transform[] m_enemySpawnPointList;

	/// <summary>
	/// 좌측 아이템이 배치될 지점.
	/// </summary>
	[SerializeField] private Transform m_leftItemSpawnPointTransform;

	/// <summary>
	/// 우측 아이템이 배치될 지점.
	/// </summary>
	[SerializeField] private Transform m_rightItemSpawnPointTransform;

	/// <summary>
	/// 거품이 나타날 위치의 최소 지점.
	/// </summary>
	[SerializeField] private Transform m_bubbleSpawnMinLimitPointTransform;

	/// <summary>
	/// 거품이 나타날 위치의 최대 지점.
	/// </summary>
	[SerializeField] private Transform m_bubbleSpawnMaxLimitPointTransform;

	/// <summary>
	/// 엔티티가 영웅과 얼마나 떨어지면 자동 비활성화 되는지. (조정값)
	/// </summary>
	[SerializeField] private float m_entityOutDistanceFromHero;

	/// <summary>
	/// 갈고리가 발사됐을 때 충돌체크 하기 위한 제한 범위의 최소 지점.
	/// </summary>
	[SerializeField] private Transform m_hookLimitMinPointTransform;

	/// <summary>
	/// 갈고리가 발사됐을 때 충돌체크 하기 위한 제한 범위의 최대 지점.
	/// </summary>
	[SerializeField] private Transform m_hookLimitMaxPointTransform;

	/// <summary>
	/// 용사가 지휘하는 스테이지 제한 범위의 최소 지점.
	/// </summary>
	[SerializeField] private Transform m_stageLimitMinPointTransform;

	/// <summary>
	/// 용사가 지휘하는 스테이지 제한 범위의 최대 지점.
	/// </summary>
	[SerializeField] private Transform m_stageLimitMaxPointTransform;

	/// <summary>
	/// 뽑기 기계의 뽑기 아이템이 배치될 지점 목록.
	/// </summary>
	[SerializeField] private Transform[] m_gachaItemSpawnPointList;

	/// <summary>
	/// 카메라 제한 범위는 스테이지 제한 범위와 같은지.
	/// </summary>
	public bool m_cameraLimitIsSameAsStageLimit;

	/// <summary>
	/// 매장 지점.
	/// </summary>
	[SerializeField] private Transform m_entombPoint;

	/// <summary>
	/// 좌측 벽이 배치될 지점.
	/// </summary>
	[SerializeField] private Transform m_leftWallPointTransform;

	/// <summary>
	/// 우측 벽이 배치될 지점.
	/// </summary>
	[SerializeField] private Transform m_rightWallPointTransform;

	/// <summary>
	/// 머니가 배치될 지점.
	/// </summary>
	[SerializeField] private Transform m_moneySpawnPointTransform;

	/// <summary>
	/// 바닥의 지점.
	/// </summary>
	[SerializeField] private Transform m_floorPointTransform;

	/// <summary>
	/// 철로가 생성되는 지점.
	/// </summary>
	[SerializeField] private Transform m_railSpawnPointTransform;

	/// <summary>
	/// 용사가 앉을 마차 왼쪽 지점.
	/// </summary>
	[SerializeField] private Transform m_heroRunwayLeftPointTransform;

	/// <summary>
	/// 용사가 앉을 마차 오른쪽 지점.
	/// </summary>
	[SerializeField] private Transform m_heroRunwayRightPointTransform;

	/// <summary>
	/// 엔티티가 배치될 시 랜덤하게 배치될 범위의 최소 지점.
	/// </summary>
	[SerializeField] private Transform m_entityOutLimitMinPointTransform;

	/// <summary>
	/// 엔티티가 배치될 시 랜덤하게 배치될 범위의 최대 지점.
	/// </summary>
	[SerializeField] private Transform m_entityOutLimitMaxPointTransform;

	/// <summary>
	/// 무기로 공격할 수 있는 최소 지점.
	/// </summary>
	[SerializeField] private Transform m_attackableRangeMinPointTransform;

	/// <summary>
	/// 무기로 공격할 수 있는 최대 지점.
	/// </summary>
	[SerializeField] private Transform m_attackableRangeMaxPointTransform;
	#region 프로퍼티
	/// <summary>
	/// 용사가 소환되는 지점 프로퍼티.
	/// </summary>
	public Transform PlayerHeroSpawnPointTransform
	{
		get { return m_playerHeroSpawnPointTransform; }
	}

	/// <summary>
	/// 적이 소환되는 지점 목록 프로퍼티.
	/// </summary>
	public Transform[] EnemySpawnPointList
	{
		get { return m_enemySpawnPointList; }
	}

	/// <summary>
	/// 좌측 아이템이 배치될 지점 프로퍼티.
	/// </summary>
	public Transform LeftItemSpawnPointTransform
	{
		get { return m_leftItemSpawnPointTransform; }
	}

	/// <summary>
	/// 우측 아이템이 배치될 지점 프로퍼티.
	/// </summary>
	public Transform RightItemSpawnPointTransform
	{
		get { return m_rightItemSpawnPointTransform; }
	}

	/// <summary>
	/// 거품이 나타날 위치의 최소 지점 프로퍼티.
	/// </summary>
	public Transform BubbleSpawnMinLimitPointTransform
	{
		get { return m_bubbleSpawnMinLimitPointTransform; }
	}

	/// <summary>
	/// 거품이 나타날 위치의 최대 지점 프로퍼티.
	/// </summary>
	public Transform BubbleSpawnMaxLimitPointTransform
	{
		get { return m_bubbleSpawnMaxLimitPointTransform; }
	}

	/// <summary>
	/// 갈고리 충돌 제한 범위의 최소 지점 프로퍼티.
	/// </summary>
	public Transform HookLimitMinPointTransform
	{
		get { return m_hookLimitMinPointTransform; }
	}

	/// <summary>
	/// 갈고리 충돌 제한 범위의 최대 지점 프로퍼티.
	/// </summary>
	public Transform HookLimitMaxPointTransform
	{
		get { return m_hookLimitMaxPointTransform; }
	}

	/// <summary>
	/// 스테이지 제한 범위의 최소 지점 프로퍼티.
	/// </summary>
	public Transform StageLimitMinPointTransform
	{
		get { return m_stageLimitMinPointTransform; }
	}

	/// <summary>
	/// 스테이지 제한 범위의 최대 지점 프로퍼티.
	/// </summary>
	public Transform StageLimitMaxPointTransform
	{
		get { return m_stageLimitMaxPointTransform; }
	}

	/// <summary>
	/// 뽑기 기계의 뽑기 아이템이 배치될 지점 목록 프로퍼티.
	/// </summary>
	public Transform[] GachaItemSpawnPointList
	{
		get { return m_gachaItemSpawnPointList; }
	}

	/// <summary>
	/// 카메라의 최소 X값 제한 프로퍼티.
	/// </summary>
	public float CameraLimitMinPointX { set; get; }

	/// <summary>
	/// 카메라의 최대 X값 제한 프로퍼티.
	/// </summary>
	public float CameraLimitMaxPointX { set; get; }

	/// <summary>
	/// 카메라의 최소 Y값 제한 프로퍼티.
	/// </summary>
	public float CameraLimitMinPointY { set; get; }

	/// <summary>
	/// 카메라의 최대 Y값 제한 프로퍼티.
	/// </summary>
	public float CameraLimitMaxPointY { set; get; }

	/// <summary>
	/// 매장 지점 프로퍼티.
	/// </summary>
	public Transform EntombPoint
	{
		get { return m_entombPoint; }
	}

	/// <summary>
	/// 좌측 벽이 배치될 지점 프로퍼티.
	/// </summary>
	public Transform LeftWallPointTransform
	{
		get { return m_leftWallPointTransform; }
	}

	/// <summary>
	/// 우측 벽이 배치될 지점 프로퍼티.
	/// </summary>
	public Transform RightWallPointTransform
	{
		get { return m_rightWallPointTransform; }
	}

	/// <summary>
	/// 머니가 배치될 지점 프로퍼티.
	/// </summary>
	public Transform MoneySpawnPointTransform
	{
		get { return m_moneySpawnPointTransform; }
	}

	/// <summary>
	/// 바닥의 지점 프로퍼티.
	/// </summary>
	public Transform FloorPointTransform
	{
		get { return m_floorPointTransform; }
	}

	/// <summary>
	/// 철로가 생성되는 지점.
	/// </summary>
	public Transform RailSpawnPointTransform
	{
		get { return m_railSpawnPointTransform; }
	}

	/// <summary>
	/// 용사가 앉을 마차 왼쪽 지점 프로퍼티.
	/// </summary>
	public Transform HeroRunwayLeftPointTransform
	{
		get { return m_heroRunwayLeftPointTransform; }
	}

	/// <summary>
	/// 용사가 앉을 마차 오른쪽 지점.
	/// </summary>
	public Transform HeroRunwayRightPointTransform
	{
		get { return m_heroRunwayRightPointTransform; }
	}

	/// <summary>
	/// 엔티티가 배치될 시 랜덤하게 배치될 범위의 최소 지점 X값 프로퍼티.
	/// </summary>
	public float EntityOutLimitMinPointX
	{
		// Read from the transform each time, so moving the limit point at runtime changes the
		// spawn range at once.
		get { return m_entityOutLimitMinPointTransform.position.x; }
	}

	/// <summary>
	/// 엔티티가 배치될 시 랜덤하게 배치될 범위의 최소 지점 Y값 프로퍼티.
	/// </summary>
	public float EntityOutLimitMinPointY
	{
		get { return m_entityOutLimitMinPointTransform.position.y; }
	}

	/// <summary>
	/// 엔티티가 배치될 시 랜덤하게 배치될 범위의 최소 지점 Z값 프로퍼티.
	/// </summary>
	public float EntityOutLimitMinPointZ
	{
		get { return m_entityOutLimitMinPointTransform.position.z; }
	}

	/// <summary>
	/// 엔티티가 배치될 시 랜덤하게 배치될 범위의 최대 지점 X값 프로퍼티.
	/// </summary>
	public float EntityOutLimitMaxPointX
	{
		get { return m_entityOutLimitMaxPointTransform.position.x; }
	}

	/// <summary>
	/// 엔티티가 배치될 시 랜덤하게 배치될 범위의 최대 지점 Y값 프로퍼티.
	/// </summary>
	public float EntityOutLimitMaxPointY
	{
		get { return m_entityOutLimitMaxPointTransform.position.y; }
	}

	/// <summary>
	/// 엔티티가 배치될 시 랜덤하게 배치될 범위의 최대 지점 Z값 프로퍼티.
	/// </summary>
	public float EntityOutLimitMaxPointZ
	{
		get { return m_entityOutLimitMaxPointTransform.position.z; }
	}

	/// <summary>
	/// 스테이지 가로 길이 프로퍼티.
	/// </summary>
	public float StageWidth
	{
		// Width is max x minus min x, e.g. min at -5 and max at 5 give 10; a max point placed left
		// of the min point gives a negative width.
		get { return m_stageLimitMaxPointTransform.position.x - m_stageLimitMinPointTransform.position.x; }
	}

	/// <summary>
	/// 스테이지 세로 길이 프로퍼티.
	/// </summary>
	public float StageHeight
	{
		// Height follows the same rule on y, e.g. min y 1 and max y 7 give 6.
		get { return m_stageLimitMaxPointTransform.position.y - m_stageLimitMinPointTransform.position.y; }
	}
	#endregion

	#region 유니티 콜백
	/// <summary>
	/// Awake 메소드 (최초 1회 초기화).
	/// </summary>
	private void Awake()
	{
		// Each Awake overwrites the static reference, so with two stage areas loaded the last one
		// to wake wins.
		Instance = this;

		// 카메라 제한 범위는 스테이지 제한 범위와 같다면...
		if (m_cameraLimitIsSameAsStageLimit)
		{
			// Camera limits are only filled when the flag is set; otherwise they stay at 0 until
			// something else assigns them.
			CameraLimitMinPointX = m_stageLimitMinPointTransform.position.x;
			CameraLimitMinPointY = m_stageLimitMinPointTransform.position.y;

			CameraLimitMaxPointX = m_stageLimitMaxPointTransform.position.x;
			CameraLimitMaxPointY = m_stageLimitMaxPointTransform.position.y;
		}
	}

	/// <summary>
	/// Update 메소드 (매 프레임마다 갱신).
	/// </summary>
	private void Update()
	{
	}
	#endregion
}
