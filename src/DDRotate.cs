using UnityEngine;

/// <summary>
/// Spins its transform every frame; a warhead whose sprite carries it is a spinning one.
/// </summary>
public class DDRotate : MonoBehaviour
{
    // 초당 회전 각도 (z 축)
    [SerializeField]
    private float m_degreesPerSec = 360f;

    void Update()
    {
        transform.Rotate(0f, 0f, m_degreesPerSec * Time.deltaTime);
    }
}
