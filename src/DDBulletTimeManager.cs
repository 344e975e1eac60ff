/*
 * Slows the game by setting Time.timeScale to m_bulletTimeScale while a countdown stays positive,
 * and restores 1 once it runs out. The countdown is frozen while the pause panel is shown.
 */
using UnityEngine;

public class DDBulletTimeManager : MonoBehaviour {
    public static DDBulletTimeManager Instance;

    [SerializeField]
    private float m_bulletTimeScale;

    private float m_remainBulletTime;
    public float RemainBulletTime {
        get { return m_remainBulletTime; }
    }

    public void ResetBulletTime() {
        m_remainBulletTime = 0.0f;
    }

    public void StartBulletTime(float bulletTime) {
        // Keeps the longer of the two durations: with 2 s left, a request of 1.5 leaves 2, and a
        // request of 3 sets 3.
        m_remainBulletTime = Mathf.Clamp(bulletTime, m_remainBulletTime, float.PositiveInfinity);
    }

    private void Awake() {
        Instance = this;
    }

    private void Update() {
        if (DDPausePanel.Instance.ThisGameObject.activeSelf == true) {
            return;
        }

        // Time.deltaTime is scaled, so at scale 0.5 one real second removes 0.5.
        m_remainBulletTime -= Time.deltaTime;

        if (m_remainBulletTime > 0.0f) {
            Time.timeScale = m_bulletTimeScale;
        } else {
            Time.timeScale = 1.0f;
        }
    }
}
