/*
 * Static wrappers that pass an event name, optionally with one named parameter, straight on to
 * Firebase Analytics. The constants hold event names for login, rewarded and delivery ads from two
 * ad providers, skipped and failed ads, and stages of an in-app purchase.
 */
using UnityEngine;

using Firebase.Analytics;

public class DDFAManager
{
	// 접속 이벤트
	public const string EventLogin = "Login";
	/// <summary>
	/// The string values are what Firebase records as event names, so changing one splits past and
	/// future data under different names.
	/// </summary>
	public const string EventLogout = "Logout";
	public const string EventRewardUnityAdsStart = "Reward_UnityAds_Start";
	public const string EventRewardAdmobStart = "Reward_Admob_Start";
	public const string EventRewardAdFinished = "Reward_Ad_Finished";
	public const string EventDeliveryUnityAdsStart = "Delivery_UnityAds_Start";
	public const string EventDeliveryAdmobStart = "Delivery_Admob_Start";
	public const string EventDeliveryAdFinished = "Delivery_Ad_Finished";
	public const string EventMainScene = "MainScene";
	public const string EventAdSkipped = "Ad_Skipped";
	public const string EventAdFailed = "Ad_Failed";

	// 아이템 이벤트
	public const string EventIAPTry = "IAP_Try";
	public const string EventIAPFailNotFound = "IAP_Fail_Not_Found";
	public const string EventIAPFailNotInitialized = "IAP_Fail_Not_Initialized";
	public const string EventIAPLocalValidationFailed = "IAP_Local_Validation_Failed";
	public const string EventIAPException = "IAP_Exception";
	public const string EventIAPFailed = "IAP_Failed";
	public const string EventIAPRemoteValidationFailed = "IAP_Remote_Validation_Failed";
	public const string EventIAPRemoteValidationNotValidated = "IAP_Remote_Validation_Not_Validated";
	public const string EventIAPFailUnrecognized = "IAP_Fail_Unrecognized";
	public const string EventIAPSuccess = "IAP_Success";

	public static void LogEvent(string name)
	{
		FirebaseAnalytics.LogEvent(name);
	}

	/// <summary>
	/// The overloads differ only by the value's type; C# picks by static type, so an int comes
	/// here, and each forwards to the Firebase overload of the same type.
	/// </summary>
	public static void LogEvent(string name, string paramName, int value)
	{
		FirebaseAnalytics.LogEvent(name, paramName, value);
	}

	public static void LogEvent(string name, string paramName, long value)
	{
		FirebaseAnalytics.LogEvent(name, paramName, value);
	}

	public static void LogEvent(string name, string paramName, double value)
	{
		FirebaseAnalytics.LogEvent(name, paramName, value);
	}

	public static void LogEvent(string name, string paramName, string value)
	{
		FirebaseAnalytics.LogEvent(name, paramName, value);
	}
}
