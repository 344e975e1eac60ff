using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class DDUnityAdsManager : DDAdManager
{
	public static DDUnityAdsManager Instance;

	[SerializeField]
	private string m_androidUnityAdsId;

	[SerializeField]
	private string m_iosUnityAdsId;

	protected void Awake()
	{
		base.Awake ();

		Instance = this;

#if UNITY_ANDROID
		Advertisement.Initialize (this.m_androidUnityAdsId, DDGameManager.Instance.m_setUnityAdsToTestMode);
#elif UNITY_IOS
		Advertisement.Initialize (this.m_iosUnityAdsId, DDGameManager.Instance.m_setUnityAdsToTestMode);
#endif
	}

	public bool IsReadyNormalVideoAd()
	{
		return Advertisement.IsReady();
	}

	public bool ShowNormalVideoAd()
	{
		if (this.IsReadyNormalVideoAd ()) {
			Advertisement.Show ("video");
			return true;
		}

		return false;
	}

	public bool IsReadyRewardVideoAd()
	{
		if (DDGameManager.Instance.m_doNotUseUnityAds)
			return false;

		if ((DateTime.Now - this.m_lastRewardAdShownTime).TotalSeconds < this.m_rewardAdMinIntervalTime)
			return false;

		if (Advertisement.IsReady ("rewardedVideo")) {
			return true;
		}
		return false;
	}

    public bool IsShowing()
    {
        return Advertisement.isShowing;
    }

	public bool ShowRewardVideoAd(AdCallback finishedCallback, AdCallback skippedCallback, AdCallback failedCallback)
	{
		if (IsReadyRewardVideoAd ()) {
			this.m_lastRewardAdShownTime = DateTime.Now;

			// 재호출에 대해서 중복등록을 방지하기 위해 기존 delegate 정보를 삭제한다.
			OnRewardVideoAdFinished = null;
			OnRewardVideoAdFinished += finishedCallback;
			OnRewardVideoAdSkipped = null;
			OnRewardVideoAdSkipped += skippedCallback;
			OnRewardVideoAdFailed = null;
			OnRewardVideoAdFailed += failedCallback;

			ShowOptions tempOption = new ShowOptions {
				resultCallback = RewardVideoAdResultHandler
			};

			Advertisement.Show ("rewardedVideo", tempOption);

			DDLoadingLockPanel.Instance.Activate ();

			return true;
		}
		return false;
	}

	void RewardVideoAdResultHandler (ShowResult result) {
		DDLoadingLockPanel.Instance.Deactivate ();
		switch (result) {
		case ShowResult.Finished:
			if (OnRewardVideoAdFinished != null)
				OnRewardVideoAdFinished ();
			break;
		case ShowResult.Skipped:
			if (OnRewardVideoAdSkipped != null)
				OnRewardVideoAdSkipped ();
			break;
		case ShowResult.Failed:
			if (OnRewardVideoAdFailed != null)
				OnRewardVideoAdFailed ();
			break;
		}
	}
}
