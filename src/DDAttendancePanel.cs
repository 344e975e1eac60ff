/*
 * Runs the daily attendance popup. On Start, each item slot is filled with the reward info for its
 * index. Each Open starts a coroutine that marks slots below the current reward index as attended
 * and the rest as not yet. After a 1.2 s pause it waits for a mouse click, then grants that slot's
 * reward, records attendance with the server date, saves, and refreshes the main UI. The close
 * button stays disabled until 0.5 s after the reward is granted.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class DDAttendancePanel : DDPopUpPanel
{
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened panel.
    /// </summary>
    public static DDAttendancePanel Instance;

    #region variables
    [SerializeField] private DDAttendanceItem[] m_itemList;
    [SerializeField] private Button m_closeButton;

    [SerializeField] private Text m_commentText;
    [SerializeField] private Text m_rewardedText;
    [SerializeField] private Text m_closeButtonText;
    #endregion variables

    #region stock unity methods
    protected new void Awake()
    {
        base.Awake();

        Instance = this;
    }

    protected new void Start()
    {
        base.Start();

        for (int i = 0; i < m_itemList.Length; i++)
        {
            m_itemList[i].SetInfo(DDUpgradeDataManager.GetAttendanceRewardInfo(i), i);
        }

        m_commentText.text = DDLocalizationManager.GetText("AttendancePanel.Comment");
        m_closeButtonText.text = DDLocalizationManager.GetText("Common.OK");
    }
    #endregion stock unity methods

    public override void Open()
    {
        base.Open();
        StartCoroutine(CoShow(DDAttendanceManager.Instance.m_lastServerTime));
    }

    #region coroutine
    IEnumerator CoShow(DateTime serverTimeDate)
    {
        // Slots below this index count as attended, and this index gets today's reward, so it must
        // be below m_itemList.Length; for example, 3 marks slots 0–2 attended.
        int rewardIdx = DDUpgradeDataManager.GetAtteandanceRewardIdx(DDPlayerData.m_totalAttendanceCount);
        m_closeButton.interactable = false;

        for (int i = 0; i < m_itemList.Length; i++)
        {
            if (i >= rewardIdx)
            {
                m_itemList[i].SetStatus(AttendanceItemStatusTypes.NotYet);
            }
            else
            {
                m_itemList[i].SetStatus(AttendanceItemStatusTypes.AleadyAttended);
            }
        }

        yield return new WaitForSeconds(1.2f);

        // Polls once per frame until left mouse button 0 is released, so the reward waits for a
        // click.
        while (true)
        {
            if (Input.GetMouseButtonUp(0))
            {
                break;
            }
            yield return null;
        }

        // Reward types other than these three add no currency, but attendance is still recorded
        // below.
        switch (DDUpgradeDataManager.GetAttendanceRewardInfo(rewardIdx).m_rewardType)
        {
            case CurrencyTypes.Money:
                DDPlayerData.AddMoney(DDUpgradeDataManager.GetAttendanceRewardInfo(rewardIdx).m_value);
                break;
            case CurrencyTypes.Gem:
                DDPlayerData.AddGem(DDUpgradeDataManager.GetAttendanceRewardInfo(rewardIdx).m_value);
                break;
            case CurrencyTypes.SuperGem:
                DDPlayerData.AddSuperGem(DDUpgradeDataManager.GetAttendanceRewardInfo(rewardIdx).m_value);
                break;
        }

        // Stores only the date part of the server time, as a string.
        DDPlayerData.Attend(serverTimeDate.Date.ToString());
        DDPlayerData.SaveToPrefs();
        m_itemList[rewardIdx].Attend();
        DDMainPanel.Instance.ShowAttendanceButton(false);

        DDMainScene.Instance.RefreshAllUI();

        m_commentText.text = DDLocalizationManager.GetText("AttendancePanel.Rewarded");

        yield return new WaitForSeconds(0.5f);
        m_closeButton.interactable = true;
    }
    #endregion coroutine
}
