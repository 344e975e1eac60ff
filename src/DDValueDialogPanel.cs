/*
 * Currency dialog popup with two modes. The yes/no mode shows both of those buttons and stores a
 * callback for each; the ok mode shows a single button and stores one callback. Each Open resets
 * all three callbacks, so one left over from an earlier dialog never fires. Every button runs its
 * callback, plays its sound and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using System;

public class DDValueDialogPanel : DDPopUpPanel
{
	[SerializeField]
	Text m_contentText;
	[SerializeField]
	GameObject m_backLight;
	[SerializeField]
	Image m_currencyIcon;
	/// <summary>
	/// Indexed by the CurrencyTypes value cast to int, so the sprite order must follow that enum.
	/// </summary>
	[SerializeField]
	Sprite[] m_currencySpriteList;
	[SerializeField]
	Text m_valueText;
	[SerializeField]
	Button m_yesButton;
	[SerializeField]
	Button m_noButton;
	[SerializeField]
	Button m_okButton;
	[SerializeField]
	Text m_yesText;
	[SerializeField]
	Text m_noText;
	[SerializeField]
	Text m_okText;

	[SerializeField]
	AudioClip m_yesFx;
	[SerializeField]
	AudioClip m_noFx;
	[SerializeField]
	AudioClip m_okFx;

	/// <summary>
	/// Played only when showEffect is true.
	/// </summary>
	[SerializeField]
	ParticleSystem[] m_rewardParticleList;

	Action OnYes;
	Action OnNo;
	Action OnOk;


	protected void Awake()
	{
		base.Awake ();
	}

	/// <summary>
	/// Yes/no mode. yesMethod may be null, and noMethod defaults to null; a button with no callback
	/// only plays its sound and closes.
	/// </summary>
	public void Open(CurrencyTypes currencyType, int value, bool showEffect, string content, string yesMsg, Action yesMethod, string noMsg, Action noMethod = null)
	{
		base.Open ();

		if(m_backLight != null)
		{
			if(showEffect)
			{
				m_backLight.SetActive (true);
			}
			else
			{
				m_backLight.SetActive (false);
			}
		}

		if(m_rewardParticleList != null && showEffect)
		{
			for(int i=0; i<m_rewardParticleList.Length; i++)
			{
				m_rewardParticleList [i].Play ();
			}
		}

		m_contentText.text = content;
		// The currency value must be a valid index into m_currencySpriteList.
		m_currencyIcon.sprite = m_currencySpriteList [(int)currencyType];
		m_valueText.text = value.ToString();
		if(m_yesText != null)
		{
			m_yesText.text = yesMsg;
		}
		if(m_noText != null)
		{
			m_noText.text = noMsg;
		}
		// The ok label is emptied because the ok button is hidden in this mode.
		if(m_okText != null)
		{
			m_okText.text = string.Empty;
		}


		m_yesButton.gameObject.SetActive (true);
		m_noButton.gameObject.SetActive (true);
		m_okButton.gameObject.SetActive (false);

		// All callbacks are cleared before the new ones are set, so no callback carries over from
		// an earlier Open.
		OnYes = null;
		OnNo = null;
		OnOk = null;

		OnYes = yesMethod;

		if(noMethod != null)
		{
			OnNo = noMethod;
		}
	}

	/// <summary>
	/// Converts the integer to text and uses the ok-mode overload; for example, 1500 is shown as
	/// "1500".
	/// </summary>
	public void Open(CurrencyTypes currencyType, int value, bool showEffect, string content, string okMsg, Action okMethod = null)
	{
		Open (currencyType, value.ToString (), showEffect, content, okMsg, okMethod);
	}
	/// <summary>
	/// Ok mode. Takes preformatted value text, hides yes and no, and empties their labels.
	/// </summary>
	public void Open(CurrencyTypes currencyType, string valueText, bool showEffect, string content, string okMsg, Action okMethod = null)
	{
		base.Open ();

		if(m_backLight != null)
		{
			if(showEffect)
			{
				m_backLight.SetActive (true);
			}
			else
			{
				m_backLight.SetActive (false);
			}
		}

		if(m_rewardParticleList != null && showEffect)
		{
			for(int i=0; i<m_rewardParticleList.Length; i++)
			{
				m_rewardParticleList [i].Play ();
			}
		}

		m_contentText.text = content;
		m_currencyIcon.sprite = m_currencySpriteList [(int)currencyType];
		m_valueText.text = valueText;
		if(m_yesText != null)
		{
			m_yesText.text = string.Empty;
		}
		if(m_noText != null)
		{
			m_noText.text = string.Empty;
		}
		if(m_okText != null)
		{
			m_okText.text = okMsg;
		}


		m_yesButton.gameObject.SetActive (false);
		m_noButton.gameObject.SetActive (false);
		m_okButton.gameObject.SetActive (true);

		OnYes = null;
		OnNo = null;
		OnOk = null;

		OnOk = okMethod;
	}

	/// <summary>
	/// The callback runs before the sound plays and before Close.
	/// </summary>
	public void OnYesButtonClicked()
	{
		if(OnYes != null)
		{
			OnYes ();
		}

		DDSoundManager.Instance.PlayFx (m_yesFx);

		Close ();
	}
	public void OnNoButtonClicked()
	{
		if(OnNo != null)
		{
			OnNo ();
		}

		DDSoundManager.Instance.PlayFx (m_noFx);

		Close ();
	}
	public void OnOkButtonClicked()
	{
		if(OnOk != null)
		{
			OnOk ();
		}

		DDSoundManager.Instance.PlayFx (m_okFx);
		
		Close ();
	}
}
