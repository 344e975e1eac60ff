/*
 * Money item that shows its amount plus a localized unit, read once on Awake, on a text mesh at
 * take-off.
 */
using UnityEngine;


public class DDItemMoney : DDFadeItem
{
    [SerializeField] private TextMesh m_textMesh;
    private string m_moneyUnit;

    protected new void Awake()
    {
        base.Awake();
        m_moneyUnit = DDLocalizationManager.GetText("Common.MoneyUnit");
    }

    public override DDThing TakeOff()
    {
        base.TakeOff();
        m_textMesh.text = DDUtil.GetKoreanAmountString(m_value) + m_moneyUnit;

        return this;
    }
}
