/*
 * Publishes itself as a static instance and holds an editor-set distance that defaults to -10.
 */
using UnityEngine;

public class DDStageMapManager : MonoBehaviour
{
    public static DDStageMapManager Instance;

    [SerializeField]
    private float m_checkDistanceFromHero = -10f;

    private void Awake()
    {
        Instance = this;
    }

    private void Update()
    {
    }
}
