/*
 * Exposes the Inspector-assigned goods sprite array through a static Instance that Awake sets.
 */
using UnityEngine;


public class DDGoodsManager : MonoBehaviour
{
    public static DDGoodsManager Instance;

    [SerializeField]
    private Sprite[] m_goodsSpriteList;

    public Sprite[] GoodsSpriteList
    {
        get { return m_goodsSpriteList; }
    }

    void Awake()
    {
        Instance = this;
    }
}
