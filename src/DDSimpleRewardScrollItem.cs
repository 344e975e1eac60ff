using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// List row for one simple reward type, chosen in the inspector rather than by SetInfo.
/// </summary>
public class DDSimpleRewardScrollItem : DDScrollItem
{
	// Reward type
	[SerializeField]
	private SimpleRewardTypes m_simpleRewardType;
	// Texts
	[SerializeField]
	private Text m_titleText;
	/// <summary>
	/// Only the title text is filled; the description text is not touched here.
	/// </summary>
	[SerializeField]
	private Text m_descText;
	// Button reference
	[SerializeField]
	private Button m_rewardButton;
	// Reward button text
	[SerializeField]
	private Text m_rewardText;
	// Medal icons (0: Rewarded, 1: Not rewarded)
	[SerializeField]
	private Image[] m_medalIconList;
	/// <summary>
	/// Paired with the medal icon list: one sprite for rewarded, one for not rewarded.
	/// </summary>
	[SerializeField]
	private Sprite m_medalRewardedSprite;
	[SerializeField]
	private Sprite m_medalNotRewardedSprite;
	// Success sound
	[SerializeField]
	private AudioClip m_successFx;

	// Get simple reward type
	public override void SetInfo(int idx)
	{
	}

	// Called when reward button clicked
	public void OnRewardButtonClicked()
	{
	}

	// Refresh all UIs
	public override void RefreshAll()
	{
		// Refresh texts
		m_titleText.text = DDLocalizationManager.GetText("SimpleReward." + m_simpleRewardType.ToString() + ".Desc");

		// Refresh item states
		Refresh();
	}

	// Refresh item states
	public override void Refresh()
	{
	}
}
