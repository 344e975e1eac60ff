/*
 * Runs the in-game pause popup. Opening it freezes game time by setting Time.timeScale to 0 and
 * pauses the background music; closing it sets the time scale back to 1 and resumes the music. The
 * resume, restart and exit buttons all end by closing the panel, and restart and exit first fire
 * UnityEvents assigned in the inspector. Two toggles show and set the music and effects volume
 * levels through the sound manager, which saves the levels after each change.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class DDPausePanel : DDPopUpPanel
{
	public static DDPausePanel Instance;

	[SerializeField]
	UnityEvent OnExit;
	[SerializeField]
	UnityEvent OnRestart;

	[SerializeField]
	Text m_resumeText;
	[SerializeField]
	Text m_exitText;
	[SerializeField]
	Text m_restartText;

	[SerializeField]
	Toggle m_bgmToggleButton;
	[SerializeField]
	Toggle m_fxToggleButton;


	protected void Awake()
	{
		base.Awake ();

		// The most recently awakened panel becomes the static instance.
		Instance = this;

		// Each label is localized only if it is assigned, so a prefab can leave any of the three
		// texts out.
		if(m_resumeText != null)
		{
			m_resumeText.text = DDLocalizationManager.GetText ("PausePanel.Resume");
		}

		if(m_exitText != null)
		{
			m_exitText.text = DDLocalizationManager.GetText ("PausePanel.Exit");
		}

		if(m_restartText != null)
		{
			m_restartText.text = DDLocalizationManager.GetText ("PausePanel.Restart");
		}
	}
	protected void Start()
	{
		base.Start ();
	}

	public override void Open()
	{
		base.Open ();

		// The popup is started before time freezes. Its tweens ignore the time scale, so they
		// still play while the game is paused.
		Time.timeScale = 0f;
		DDSoundManager.Instance.PauseBGM ();
	}

	public override void Close()
	{
		// Time and music come back before the base close runs its closing animation and
		// deactivation.
		Time.timeScale = 1f;
		DDSoundManager.Instance.ResumeBGM ();

		base.Close ();
	}

	public override void Activate ()
	{
		base.Activate ();

		// Refreshes each time the panel activates, so the toggles match volume levels that may
		// have changed elsewhere.
		RefreshAll ();
	}
	public override void RefreshAll ()
	{
		base.RefreshAll ();

		if(m_bgmToggleButton != null)
		{
			// Any level above zero shows the toggle as on; only zero shows it as off.
			if(DDSoundManager.Instance.BGMVolumeLevel > 0)	//BGM이 켜져있. 
			{
				m_bgmToggleButton.isOn = true;
			}
			else
			{
				m_bgmToggleButton.isOn = false;
			}
		}

		if(m_fxToggleButton != null)
		{
			if(DDSoundManager.Instance.FXVolumeLevel > 0)	//효과음이 켜져있. 
			{
				m_fxToggleButton.isOn = true;
			}
			else
			{
				m_fxToggleButton.isOn = false;
			}
		}
	}

	public void OnRestartButtonClicked()
	{
		// Time is restored before the restart listeners run, so anything they start moves at
		// normal speed.
		Time.timeScale = 1f;
		OnRestart.Invoke ();

		Close ();
	}

	public void OnExitButtonClicked()
	{
		// The exit listeners run while time is still frozen. Close then sets the time scale back
		// to 1.
		OnExit.Invoke ();

		Close ();
	}

	public void OnResumeButtonClicked()
	{
		Time.timeScale = 1f;
		Close ();
	}

	public void OnBgmToggleButtonClicked()
	{
		// The toggle is strictly on or off: turning it on always sets the maximum level, not the
		// level that was set before.
		if(m_bgmToggleButton.isOn)
		{
			DDSoundManager.Instance.BGMVolumeLevel = DDSoundManager.MaxVolumeLevel;
		}
		else
		{
			DDSoundManager.Instance.BGMVolumeLevel = 0;
		}
		// Saves both volume levels, not only the one that changed.
		DDSoundManager.Instance.SaveVolumeLevels ();
	}

	public void OnFxToggleButtonClicked()
	{
		if(m_fxToggleButton.isOn)
		{
			DDSoundManager.Instance.FXVolumeLevel = DDSoundManager.MaxVolumeLevel;
		}
		else
		{
			DDSoundManager.Instance.FXVolumeLevel = 0;
		}
		DDSoundManager.Instance.SaveVolumeLevels ();
	}
}
