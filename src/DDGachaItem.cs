/*
 * Shows one gacha result. Only the image whose index equals the item type's number is enabled, and
 * for goods its sprite comes from the goods manager by goods type.
 */
using UnityEngine;
using UnityEngine.UI;


public class DDGachaItem : MonoBehaviour
{
    [SerializeField] private Image[] m_itemImageList;
    [SerializeField] private Text m_nameText;

    public void SetInfo(GachaItemTypes itemType, string name, GoodsTypes goodsType = GoodsTypes.Goods00)
    {
        for (int loop = 0; loop < m_itemImageList.Length; loop++)
        {
            // This relies on the array order matching the enum order; a type outside the array
            // enables no image.
            if (loop == (int)itemType)
            {
                m_itemImageList[loop].enabled = true;
                if (itemType == GachaItemTypes.GachaItemGoods)
                    m_itemImageList[loop].sprite = DDGoodsManager.Instance.GoodsSpriteList[(int)goodsType];
            }
            else
            {
                m_itemImageList[loop].enabled = false;
            }
        }

        m_nameText.text = name;
    }
}
