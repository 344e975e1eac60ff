/*
 * One attendance-reward slot in a UI panel: SetInfo fills the day label, reward icon and
 * description; SetStatus switches the attended sign and frame sprite; Attend plays the check-in
 * animation, effect and sound and marks the slot attended.
 */
using UnityEngine;
using UnityEngine.UI;

public class DDAttendanceItem : MonoBehaviour {

    [SerializeField]
    Text m_attendanceCountText;
    

    [SerializeField]
    Text m_rewardDescText;

    [SerializeField]
    Image m_rewardIconImage;

    [SerializeField]
    GameObject m_attendSign;

    /// <summary>
    /// Indexed by the integer value of the reward type, so its order must match that enum.
    /// </summary>
    [SerializeField]
    Sprite[] m_rewardIconSpriteList;

    [SerializeField]
    DDEffect m_attendEffect;

    [SerializeField]
    AudioClip m_attendFx;

    [SerializeField]
    Image m_frame;

    [SerializeField]
    Sprite m_notYetFrameSprite;

    [SerializeField]
    Sprite m_attendedFrameSprite;

    public void SetInfo(DDAttendanceRewardInfo info, int attendanceCount) {

        // attendanceCount is zero-based, so a count of 0 shows as 1.
        m_attendanceCountText.text = string.Format(DDLocalizationManager.GetText("AttendancePanel.AttendanceCount"), attendanceCount + 1);

        m_rewardIconImage.sprite = m_rewardIconSpriteList[(int)info.m_rewardType];
        m_rewardDescText.text = string.Format(DDLocalizationManager.GetText("AttendancePanel.RewardDesc"), info.m_value);

    }

    public void SetStatus(AttendanceItemStatusTypes status) {

        // Any status other than AleadyAttended shows the not-yet frame and hides the sign.
        if (status == AttendanceItemStatusTypes.AleadyAttended) {
            m_attendSign.SetActive(true);
            m_frame.sprite = m_attendedFrameSprite;
        } else {
            m_attendSign.SetActive(false);
            m_frame.sprite = m_notYetFrameSprite;
        }

    }

    public void Attend() {
        m_attendSign.SetActive(true);
        // Stopping the running tween and resetting the scale first makes repeated calls start
        // cleanly. The sign then grows in from 1.5 times its size over 0.2 seconds.
        iTween.Stop(m_attendSign, true);
        m_attendSign.transform.localScale = Vector3.one;
        iTween.ScaleFrom(m_attendSign, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 0.2f));
        SetStatus(AttendanceItemStatusTypes.AleadyAttended);

        // The effect is parented to this slot and offset -100 on z.
        DDEffectPool.Instance.GetEffect(m_attendEffect.EffectCode).Place(this.transform.position+new Vector3(0, 0, -100), Quaternion.identity, this.transform, false).Reset().TakeOff();
        DDSoundManager.Instance.PlayFx(m_attendFx);

    }

}
