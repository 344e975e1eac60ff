/*
 * Runs a repeating gem delivery. An idle countdown shows mm:ss, using m_firstDeliveryTime at start
 * and m_normalDeliveryTime after that. The delivery dialog then stays open for m_waitReceiveTime
 * seconds and closes, and the idle countdown starts again, each coroutine starting the next. The
 * plain receive button grants gems directly. The two ad buttons ask the main scene to show a
 * rewarded ad, and are interactable only while either ad manager reports a ready video.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;

public class DDDeliveryManager : MonoBehaviour
{
	[SerializeField]
	GameObject m_deliveryDialog;
	[SerializeField]
	Button m_specialGemReceiveButton;
	[SerializeField]
	Button m_specialSuperGemReceiveButton;
	[SerializeField]
	Text m_deliveryTimeText;
	[SerializeField]
	Text m_deliveryTitleText;
	[SerializeField]
	Text m_deliveryReceiveTimeText;
	[SerializeField]
	Text m_normalReceiveText;
	[SerializeField]
	Text m_specialReceiveGemText;
	[SerializeField]
	Text m_specialReceiveSuperGemText;
	[SerializeField]
	GameObject m_deliveryFrame;

	[SerializeField]
	int m_firstDeliveryTime = 10;
	[SerializeField]
	int m_normalDeliveryTime = 30;
	[SerializeField]
	int m_waitReceiveTime = 30;

	void Start()
	{
		StartCoroutine(CoIdle(m_firstDeliveryTime));

        // Pulses the frame up to a local scale of 1.1 and back in a looping 3-second ping-pong.
        iTween.ScaleTo(m_deliveryFrame, iTween.Hash(
            "x", 1.1f,
            "y", 1.1f,
            "islocal", true,
            "easetype", iTween.EaseType.linear,
            "looptype", iTween.LoopType.pingPong,
            "time", 3f
            ));
	}

	void Update()
	{
        // Checked every frame because readiness changes as ads load and as the minimum interval
        // since the last show passes.
        if (DDAdMobManager.Instance.IsReadyRewardVideoAd()) {
            m_specialGemReceiveButton.interactable = true;
            m_specialSuperGemReceiveButton.interactable = true;
        } else if (DDUnityAdsManager.Instance.IsReadyRewardVideoAd()) {
            m_specialGemReceiveButton.interactable = true;
            m_specialSuperGemReceiveButton.interactable = true;
        } else {
            m_specialGemReceiveButton.interactable = false;
            m_specialSuperGemReceiveButton.interactable = false;
        }
	}

	IEnumerator CoIdle(int deliveryTime)
	{
		ShowDeliveryDialog(false);

		for (int idx = deliveryTime; idx > 0; idx--)
		{
			// Minutes and seconds, each padded to two digits: 75 shows "01:15".
			m_deliveryTimeText.text = (idx / 60).ToString().PadLeft(2, '0') + ":" + (idx % 60).ToString().PadLeft(2, '0');
			yield return new WaitForSeconds(1);
		}
        m_deliveryTimeText.text = string.Empty;

		StartCoroutine(CoDelivery());
	}

	IEnumerator CoDelivery()
	{
		ShowDeliveryDialog(true);

		m_deliveryTitleText.text = DDLocalizationManager.GetText("Delivery.Notice");

		for (int cnt = m_waitReceiveTime; cnt > 0; cnt--) {
			m_deliveryReceiveTimeText.text = string.Format(DDLocalizationManager.GetText("Delivery.RemainTime"), cnt);
			// Reward texts are rebuilt every second, so changes to the game manager's reward
			// values show while the dialog is open.
			m_normalReceiveText.text = string.Format(DDLocalizationManager.GetText("Delivery.NormalReceive"), DDGameManager.Instance.DeliveryGemReward);
			m_specialReceiveGemText.text = string.Format(DDLocalizationManager.GetText("Delivery.SpecialReceive"), DDGameManager.Instance.DeliveryGemRewardAfterAds);
			m_specialReceiveSuperGemText.text = string.Format(DDLocalizationManager.GetText("Delivery.SpecialReceive"), DDGameManager.Instance.DeliverySuperGemRewardAfterAds);
			yield return new WaitForSeconds(1);
		}

		ShowDeliveryDialog(false);

		StartCoroutine(CoIdle(m_normalDeliveryTime));
		yield return null;
	}

	public void ShowDeliveryDialog(bool show)
	{
		m_deliveryDialog.SetActive(show);
	}

	public void OnReceiveGemButtonClicked()
	{
		m_deliveryDialog.SetActive(false);

		DDPlayerData.AddGem(DDGameManager.Instance.DeliveryGemReward);
        DDDialogManager.Instance.GetValueDialog().Open(CurrencyTypes.Gem,
            "x " + DDGameManager.Instance.DeliveryGemReward.ToString() + " " + DDLocalizationManager.GetText("Common.CountUnit"), true,
			DDLocalizationManager.GetText("DialogPanel.DeliveryRewarded"), DDLocalizationManager.GetText("Common.OK"), null);

		DDMainScene.Instance.RefreshAllUI ();

		// Stops the running CoDelivery first; otherwise it would run on and start a second idle
		// countdown next to this one.
		StopAllCoroutines();
		StartCoroutine(CoIdle(m_normalDeliveryTime));
	}

	public void OnRewardGemAfterAdsButtonClicked()
	{
		m_deliveryDialog.SetActive(false);

		// The flag is false here and true in the super gem handler; no gems are added in this
		// class on the ad paths.
		DDMainScene.Instance.ShowSpecialRewardAd(false);

		StopAllCoroutines();
		StartCoroutine(CoIdle(m_normalDeliveryTime));
	}

	public void OnRewardSuperGemAfterAdsButtonClicked()
	{
		m_deliveryDialog.SetActive(false);

		DDMainScene.Instance.ShowSpecialRewardAd(true);

		StopAllCoroutines();
		StartCoroutine(CoIdle(m_normalDeliveryTime));
	}
}
