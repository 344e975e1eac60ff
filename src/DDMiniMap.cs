/*
 * Maps the game stage onto a minimap rectangle and pools the enemy markers placed on it. Awake
 * registers the static instance and works out, from two corner marker transforms, the minimap size
 * and its scale per stage unit. GetEnemyChessman hands out a marker, reusing an inactive one
 * before it creates a new one.
 */
using System.Collections.Generic;
using UnityEngine;


public class DDMiniMap : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake; the last instance to wake wins.
    /// </summary>
    public static DDMiniMap Instance;

    [SerializeField]
    RectTransform m_miniMapLimitMinPointTransform;
    [SerializeField]
    RectTransform m_miniMapLimitMaxPointTransform;

    // hero
    [SerializeField]
    DDChessman m_playerHeroChessman;

    [SerializeField]
    Object m_enemyChessmanPrefab;

    public DDChessman PlayerHeroChessman { get { return m_playerHeroChessman;  } }
    List<DDChessman> m_enemyChessmanList = new List<DDChessman>();

    Vector2 m_miniMapLimitMinPoint;
    Vector2 m_miniMapLimitMaxPoint;
    public Vector2 MiniMapLimitMinPoint { get { return m_miniMapLimitMinPoint; } }
    public Vector2 MiniMapLimitMaxPoint { get { return m_miniMapLimitMaxPoint; } }

    float m_miniMapWidth;
    float m_miniMapHeight;
    float m_miniMapDistanceRatePerStageWidth;
    public float MiniMapDistanceRatePerStageWidth {  get { return m_miniMapDistanceRatePerStageWidth; } }

    float m_miniMapDistanceRatePerStageHeight;
    public float MiniMapDistanceRatePerStageHeight { get { return m_miniMapDistanceRatePerStageHeight; } }

    void Awake() {
        Instance = this;

        m_miniMapLimitMinPoint = m_miniMapLimitMinPointTransform.localPosition;
        m_miniMapLimitMaxPoint = m_miniMapLimitMaxPointTransform.localPosition;

        // 미니맵은 스테이지 전체를 그대로 옮겼다고 가정 ( 회전 X )
        m_miniMapWidth = m_miniMapLimitMaxPoint.x - m_miniMapLimitMinPoint.x;
        m_miniMapHeight = m_miniMapLimitMaxPoint.y - m_miniMapLimitMinPoint.y;

        // This is minimap units per stage unit, e.g. a 200-wide minimap over a 1000-wide stage
        // gives 0.2. DDStageArea.Instance must already be set when this Awake runs.
        m_miniMapDistanceRatePerStageWidth = m_miniMapWidth / DDStageArea.Instance.StageWidth;
        m_miniMapDistanceRatePerStageHeight = m_miniMapHeight / DDStageArea.Instance.StageHeight;
    }

    /// <summary>
    /// Deactivating a handed-out chessman returns it to the pool. The first inactive one in list
    /// order is reactivated and reused.
    /// </summary>
    public DDChessman GetEnemyChessman() {
        DDChessman chessman = null;

        for (int i = 0; i < m_enemyChessmanList.Count; i++) {
            DDChessman checkChessman = m_enemyChessmanList[i];
            if (!checkChessman.gameObject.activeSelf) {
                chessman = checkChessman;
                chessman.ThisGameObject.SetActive(true);
                break;
            }
        }

        if (chessman == null) {
            GameObject chessmanObj = Instantiate(m_enemyChessmanPrefab) as GameObject;
            // The prefab is cast with as, so a prefab that is not a GameObject gives null here,
            // and null is returned.
            if (chessmanObj == null)
                return null;

            chessmanObj.transform.SetParent(transform);
            // Scale is reset after parenting because SetParent keeps world scale by default, which
            // can distort the local scale.
            chessmanObj.transform.localScale = Vector3.one;

            chessman = chessmanObj.GetComponent<DDChessman>();
            m_enemyChessmanList.Add(chessman);
        }

        return chessman;
    }
}
