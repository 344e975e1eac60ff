/*
 * Pop-up that writes the game manager's current BonusCoin value into its text on every Open.
 */
using UnityEngine;
using UnityEngine.UI;

public class DDBonusPanel : DDPopUpPanel
{
    public static DDBonusPanel Instance = null;

    [SerializeField]
    private Text m_bonusText = null;

    protected new void Awake()
    {
        base.Awake();

        Instance = this;
    }

    public override void Open()
    {
        base.Open();

        m_bonusText.text = DDGameManager.Instance.BonusCoin.ToString();
    }
}
