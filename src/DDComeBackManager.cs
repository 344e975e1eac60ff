/*
 * Schedules local notifications that invite the player back, timed by when the player usually
 * launches. Each launch adds one to a per-hour-of-day counter kept in PlayerPrefs.
 * RegisterComeBackNotifications picks the busiest hour in an allowed range, queues three
 * notifications spaced days apart and saves the highest ID used. CancelPreviousNotifications
 * counts back from that saved ID to cancel them.
 */
using System;
using System.Collections;
using UnityEngine;

public class DDComeBackManager : MonoBehaviour
{
	public static DDComeBackManager Instance = null;

	int m_lastPushId = 0;
	int m_notificationCount = 3; // 보낼 푸시개수
	[SerializeField]
	int notificationIntervalDay = 2;
	[SerializeField]
	int m_defaultNotificationHour = 19;
	[SerializeField]
	int m_minNotificationHour = 12;
	[SerializeField]
	int m_maxNotificationHour = 21;

	int[] m_appExecutionCountPerHourList = new int[24];

	void Awake()
	{
		Instance = this;

		m_lastPushId = PlayerPrefs.GetInt("last_push_id", 0);

		for (int idx = 0; idx < 24; idx++) 
		{
			// Keys are zero-padded, so hour 7 reads "execute_hour_07".
			m_appExecutionCountPerHourList[idx] = PlayerPrefs.GetInt("execute_hour_" + idx.ToString().PadLeft(2, '0'), 0);
		}
	}

	IEnumerator Start()
	{
		yield return null;
		IncreaseExecutionCount();
	}

	public void IncreaseExecutionCount()
	{
		m_appExecutionCountPerHourList[DateTime.Now.Hour]++;
		PlayerPrefs.SetInt("execute_hour_" + DateTime.Now.Hour.ToString().PadLeft(2, '0'), m_appExecutionCountPerHourList[DateTime.Now.Hour]);
	}

	/// <summary>
	/// 기존에 불러놨던 복귀유도 푸시 알림을 취소한다
	/// </summary>
	public void CancelPreviousNotifications()
	{
		for (int idx = 0; idx < m_notificationCount; idx++) 
		{
			if (m_lastPushId > 0) 
			{
				// IDs are taken as consecutive: with a saved ID of 9 this cancels 9, 8 and 7, the
				// three sent last time.
				LocalNotification.CancelNotification(m_lastPushId - idx);
			}
		}
	}

	/// <summary>
	/// 앱실행 카운터 데이터 검토 + 알림표시
	/// </summary>
	public void RegisterComeBackNotifications()
	{
		// 시간대별 실행 카운트를 검토하여 알림시간 설정
		int recommendNotificationHour = m_defaultNotificationHour;
		for (int idx = 0; idx < 24; idx++) 
		{
			// 설정한계범위 안에서 그래프 최대 지점을 알림보내는 시간으로 사용한다
			if (idx >= m_minNotificationHour && idx <= m_maxNotificationHour) 
			{
				// Strict > keeps the earlier choice on a tie, starting from the default: counts of
				// 3 at 12, 4 at 19 and 5 at 20 pick 20, while 4 at 12 and 4 at 19 keep 19.
				if (m_appExecutionCountPerHourList[idx] > m_appExecutionCountPerHourList[recommendNotificationHour])
					recommendNotificationHour = idx;
			}
		}

		// 2번 미만을 기준으로 알림
		if (m_appExecutionCountPerHourList[recommendNotificationHour] < 2) 
		{
			recommendNotificationHour = m_defaultNotificationHour;
		}

		Color notiColor = new Color32(179, 88, 244, 255);

		// 다음날이 같은 시간 아니니까, notificationIntervalDay만큼 날짜 복사
		DateTime nextDateTime = DateTime.Now.AddDays(notificationIntervalDay);
		// Keeps the current minute and second but replaces the hour: at 15:42:10 on day 10 with an
		// interval of 2 and hour 19 chosen, the first notification fires on day 12 at 19:42:10.
		DateTime notificationDateTime = new DateTime(nextDateTime.Year, nextDateTime.Month, nextDateTime.Day,
		                                            recommendNotificationHour, nextDateTime.Minute, nextDateTime.Second);
		
		// Pre-increment makes the three IDs saved+1 to saved+3, which is the range the cancel loop
		// walks back over.
		LocalNotification.SendNotification(
			++m_lastPushId, 
			(long)(notificationDateTime - DateTime.Now).TotalSeconds,
			DDLocalizationManager.GetText("AppName"), 
			DDLocalizationManager.GetText("ComeBackNotification.FirstMsg"), 
			notiColor, 
			true, 
			true, 
			true, 
			string.Empty,
			LocalNotification.NotificationExecuteMode.Inexact
		);

		// Each later notification adds another interval to the previous time, giving days 14 and
		// 16 in the example above.
		notificationDateTime = notificationDateTime.AddDays(notificationIntervalDay);
		LocalNotification.SendNotification(
			++m_lastPushId, 
			(long)(notificationDateTime - DateTime.Now).TotalSeconds, 
			DDLocalizationManager.GetText("AppName"), 
			DDLocalizationManager.GetText("ComeBackNotification.SecondMsg"), 
			notiColor, 
			true, 
			true, 
			true, 
			string.Empty,
			LocalNotification.NotificationExecuteMode.Inexact
		);

		notificationDateTime = notificationDateTime.AddDays(notificationIntervalDay);
		LocalNotification.SendNotification(
			++m_lastPushId, 
			(long)(notificationDateTime - DateTime.Now).TotalSeconds, 
			DDLocalizationManager.GetText("AppName"), 
			DDLocalizationManager.GetText("ComeBackNotification.ThirdMsg"), 
			notiColor, 
			true, 
			true, 
			true, 
			string.Empty,
			LocalNotification.NotificationExecuteMode.Inexact
		);

		// Kept for the next launch, whose CancelPreviousNotifications cancels these three.
		PlayerPrefs.SetInt("last_push_id", m_lastPushId);
	}
}
