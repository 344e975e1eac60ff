using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Title screen with music and sound toggles that save their state at once.
/// </summary>
public class DDTitlePanel : DDPopUpPanel
{
	// Singleton instance
	public static DDTitlePanel Instance = null;

	// Buttons
	[SerializeField]
	private Toggle m_bgmToggleButton;
	[SerializeField]
	private Toggle m_fxToggleButton;

	// Called when this object set active
	protected void Awake()
	{
		// Call super class' Awake()
		base.Awake();

		// Set singleton instance
		Instance = this;
	}

	// Called when this panel is open
	public override void Open()
	{
		// Call super class' Open()
		base.Open();

		// Any level above 0 counts as on for the toggle.
		if (DDSoundManager.Instance.BGMVolumeLevel == 0)
		{
			m_bgmToggleButton.isOn = false;
		}
		else
		{
			m_bgmToggleButton.isOn = true;
		}

		if (DDSoundManager.Instance.FXVolumeLevel == 0)
		{
			m_fxToggleButton.isOn = false;
		}
		else
		{
			m_fxToggleButton.isOn = true;
		}
	}
	

	// Called when game start button clicked
	public void OnPlayButtonClicked()
	{
		// Close panel
		Close();
	}

	// Called when setting button clicked
	public void OnSettingButtonClicked()
	{
	}

	// Called when leaderboard button clicked
	public void OnLeaderboardButtonClicked()
	{
	}

	// Called when achievement button clicked
	public void OnAchievementButtonClicked()
	{
	}

	// Called when BGM toggle button clicked
	public void OnBgmToggleButtonClicked()
	{
		// Turning on always sets level 5, not the level in use before turning off.
		if (m_bgmToggleButton.isOn)
		{
			DDSoundManager.Instance.BGMVolumeLevel = DDSoundManager.MaxVolumeLevel;
		}
		else
		{
			DDSoundManager.Instance.BGMVolumeLevel = 0;
		}

		// Saved on every toggle so the choice survives a restart.
		DDSoundManager.Instance.SaveVolumeLevels();
	}

	// Called when FX toggle button clicked
	public void OnFxToggleButtonClicked()
	{
		if (m_fxToggleButton.isOn)
		{
			DDSoundManager.Instance.FXVolumeLevel = DDSoundManager.MaxVolumeLevel;
		}
		else
		{
			DDSoundManager.Instance.FXVolumeLevel = 0;
		}

		DDSoundManager.Instance.SaveVolumeLevels();
	}
}
