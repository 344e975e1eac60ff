using UnityEngine;

public class DDPopUpPanel : DDPanel
{
	[SerializeField]
	protected bool m_isEscapable = false;
	[SerializeField]
	protected bool m_doDestroyWhenClose = false;

	[SerializeField]
	protected DDPopUp m_popUpOpen;
	[SerializeField]
	protected DDPopUp m_popUpClose;

	[SerializeField]
	protected GameObject m_bodyBase;


	public bool IsEscapable
	{
		get
		{
			return m_isEscapable;
		}
	}

	public virtual void Open()
	{
		// Activate comes first because the coroutine below runs on this panel and needs it active.
		Activate ();

		if(m_popUpOpen != null)
		{
			StartCoroutine (m_popUpOpen.CoShow (m_bodyBase));
		}
		else
		{
			m_bodyBase.transform.localScale = Vector3.one;
		}

		DDPopUpPanelManager.Instance.OnOpenPopUpPanel (this);
	}
	public virtual void Close()
	{
		// The manager is told before the close animation starts, not after it ends.
		DDPopUpPanelManager.Instance.OnClosePopUpPanel (this);

		if(m_popUpClose != null)
		{
			StartCoroutine (m_popUpClose.CoShow (m_bodyBase));

			if(m_doDestroyWhenClose)
			{
				// The extra 0.1 s lets the close tween finish before the panel is destroyed or
				// hidden; both wait in real time, as the tween does, so a close during a pause ends.
				StartCoroutine (CoInvokeRealtime (DestroyThis, m_popUpClose.PopUpTime + 0.1f));
			}
			else
			{
				StartCoroutine (CoInvokeRealtime (Deactivate, m_popUpClose.PopUpTime + 0.1f));
			}
		}
		else
		{
			if(m_doDestroyWhenClose)
			{
				DestroyThis ();
			}
			else
			{
				Deactivate ();
			}
		}
	}

	public virtual void Back()
	{
		Close ();
	}

	public virtual void OnCloseButtonClicked()
	{
		Close ();
	}

	void DestroyThis()
	{
		Destroy (m_gameObject);
	}

	System.Collections.IEnumerator CoInvokeRealtime(System.Action method, float time)
	{
		yield return new WaitForSecondsRealtime (time);
		method ();
	}
}
