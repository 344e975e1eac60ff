using UnityEngine;

/// <summary>
/// A MonoBehaviour with no behaviour of its own.
/// </summary>
public class DDLandMine : MonoBehaviour
{
    public DDLandMine()
    {
    }
    private void Start()
    {
    }

    private void Update()
    {
    }
}
