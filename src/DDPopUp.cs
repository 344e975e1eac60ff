/*
 * Plays a scale-and-fade show animation on a target object, with settings taken from the
 * inspector. CoShow stops any tweens already on the target, sets its start scale, and starts the
 * scale and fade tweens, both of which ignore the time scale. It then waits for the longer of the
 * two durations.
 */
using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;

public class DDPopUp : MonoBehaviour
{
	[SerializeField]
	Vector3 m_startScale = Vector3.one;
	[SerializeField]
	Vector3 m_endScale = Vector3.one;
	[SerializeField]
	iTween.EaseType m_scaleEaseType = iTween.EaseType.linear;
	[SerializeField]
	float m_scaleTime = 1f;

	[SerializeField]
	float m_startAlpha = 1f;
	[SerializeField]
	float m_endAlpha = 1f;
	[SerializeField]
	iTween.EaseType m_fadeEaseType = iTween.EaseType.linear;
	[SerializeField]
	float m_fadeTime = 1f;


	/// <summary>
	/// The longer of the two tween times; for example, a scale of 0.3 s and a fade of 0.5 s give
	/// 0.5.
	/// </summary>
	public float PopUpTime
	{
		get
		{
			return Mathf.Max(m_scaleTime, m_fadeTime);
		}
	}

	public IEnumerator CoShow(GameObject target)
	{
		// Stops tweens still running on the target so a new show does not compete with an earlier
		// one.
		iTween.Stop (target);
		target.transform.localScale = m_startScale;
		iTween.ScaleTo(target, iTween.Hash ("scale", m_endScale, "islocal", true, "easetype", m_scaleEaseType, "ignoretimescale", true, "time", m_scaleTime));
		// The fade starts 0.01 s after the scale tween.
		iTween.FadeFrom(target, iTween.Hash ("alpha", m_endAlpha, "amount", m_startAlpha, "easetype", m_fadeEaseType, "ignoretimescale", true, "delay", 0.01f, "time", m_fadeTime));

		// This wait uses scaled time, unlike the tweens above.
		yield return new WaitForSeconds (PopUpTime);
	}
}
