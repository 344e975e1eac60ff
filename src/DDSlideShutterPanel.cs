/*
 * Shutter panel that slides each shutter piece between its open position and its local origin.
 * Awake records each piece's local position as its open spot, so the pieces must start out open.
 * Opening slides them back, then deactivates the panel; closing snaps them open and slides them to
 * zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

public class DDSlideShutterPanel : DDShutterPanel
{
	[SerializeField]
	protected GameObject[] m_shutterList;

	/// <summary>
	/// Entries line up by index with m_shutterList.
	/// </summary>
	protected List<Vector3> m_openShutterPositionList = new List<Vector3>();


	protected void Awake()
	{
		base.Awake ();

		for(int i=0; i<m_shutterList.Length; i++)
		{
			m_openShutterPositionList.Add (m_shutterList [i].transform.localPosition);
		}
	}

	public override IEnumerator CoOpenShutter()
	{
		base.Activate ();

		for(int i=0; i<m_shutterList.Length; i++)
		{
			// Each piece tweens back to the open position recorded in Awake.
			iTween.MoveTo (m_shutterList [i], iTween.Hash ("position", m_openShutterPositionList[i], "easetype", m_shutterOpenEaseType, "islocal", true, "time", m_shutterOpenTime));
		}

		DDSoundManager.Instance.PlayFx (m_openSound);

		// Waits in scaled time, then hides the whole panel once the shutters are out of view.
		yield return new WaitForSeconds (m_shutterOpenTime);

		Deactivate ();
	}
	public override IEnumerator CoCloseShutter()
	{
		base.Activate ();

		for(int i=0; i<m_shutterList.Length; i++)
		{
			// Each piece is enabled and snapped to its open spot first, so the slide always starts
			// from the same place.
			m_shutterList [i].SetActive (true);
			m_shutterList [i].transform.localPosition = m_openShutterPositionList [i];
		}

		for(int i=0; i<m_shutterList.Length; i++)
		{
			// Local zero is the closed position for every piece.
			iTween.MoveTo (m_shutterList [i], iTween.Hash ("position", Vector3.zero, "easetype", m_shutterCloseEaseType, "islocal", true, "time", m_shutterCloseTime));
		}

		DDSoundManager.Instance.PlayFx (m_closeSound);

		// The panel stays active after closing, so the shutters keep covering the screen.
		yield return new WaitForSeconds (m_shutterCloseTime);
	}

	/// <summary>
	/// Same end state as CoCloseShutter, with no tween, sound or wait.
	/// </summary>
	public override void CloseShuterImmediately()
	{
		base.Activate ();

		for(int i=0; i<m_shutterList.Length; i++)
		{
			m_shutterList [i].SetActive (true);
			m_shutterList [i].transform.localPosition = Vector3.zero;
		}
	}
}
