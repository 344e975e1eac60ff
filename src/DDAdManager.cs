/*
 * Keeps the callbacks for the outcomes of a reward video ad, the time the last reward ad was
 * shown, and a minimum interval between reward ads.
 */
using UnityEngine;

public class DDAdManager : MonoBehaviour
{
	public delegate void AdCallback();


	public AdCallback OnRewardVideoAdFinished;
	public AdCallback OnRewardVideoAdSkipped;
	public AdCallback OnRewardVideoAdFailed;

	protected System.DateTime m_lastRewardAdShownTime;

	/// <summary>
	/// Ten seconds unless the inspector sets another value.
	/// </summary>
	[SerializeField]
	protected float m_rewardAdMinIntervalTime = 10f;


	protected void Awake()
	{
	}
	protected void Start()
	{
	}
}
