/*
 * Abstract base class for full-screen shutter transitions. Subclasses supply the open and close
 * coroutines and an instant close. OpenShutter and CloseShutter only start those coroutines, and
 * CloseShutter activates the panel first. Awake publishes the last-awakened shutter in a static
 * field.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

public abstract class DDShutterPanel : DDPanel
{
	public static DDShutterPanel Instance;

	[SerializeField]
	protected float m_shutterOpenTime;
	[SerializeField]
	protected iTween.EaseType m_shutterOpenEaseType;
	[SerializeField]
	protected float m_shutterCloseTime;
	[SerializeField]
	protected iTween.EaseType m_shutterCloseEaseType;

	[SerializeField]
	protected AudioClip m_openSound;
	[SerializeField]
	protected AudioClip m_closeSound;


	protected void Awake()
	{
		base.Awake ();

		Instance = this;
	}

	public abstract IEnumerator CoOpenShutter();
	public abstract IEnumerator CoCloseShutter();

	public void OpenShutter()
	{
		StartCoroutine (CoOpenShutter ());
	}
	public void CloseShutter()
	{
		// The panel is activated before the close animation starts, so the shutters are on screen
		// while they move in.
		Activate ();
		StartCoroutine (CoCloseShutter ());
	}

	public abstract void CloseShuterImmediately();
}
