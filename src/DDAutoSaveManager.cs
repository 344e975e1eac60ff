/*
 * Shows a localized countdown from m_saveIntervalTime down to 0, one step per second, then saves
 * player data; with the default 30 that is 31 one-second ticks per save.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;

public class DDAutoSaveManager : MonoBehaviour
{
	[SerializeField]
	int m_saveIntervalTime = 30;
	[SerializeField]
	Text m_saveNoticeText;

	void Start()
	{
		StartCoroutine(CoIntervalSave());	
	}

	IEnumerator CoIntervalSave()
	{
		while (true)
		{
			for (int idx = m_saveIntervalTime; idx >= 0; idx--)
			{
				m_saveNoticeText.text = string.Format(DDLocalizationManager.GetText("MainPanel.AutoSaveNotice"), idx);
				yield return new WaitForSeconds(1);
			}
			DDPlayerData.SaveToPrefs();
		}
	}
}
