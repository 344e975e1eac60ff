/*
 * Scene-view gizmo base: m_isOnlySelected picks either the always-on or the selected-only
 * callback, and subclasses call base DrawGizmo first to set the color.
 */
using UnityEngine;

public class DDDrawGizmo : MonoBehaviour 
{
	[SerializeField] 
	protected bool m_isWire;
	[SerializeField] 
	protected bool m_isOnlySelected;
	[SerializeField] 
	protected Color m_color = Color.white;

	protected virtual void DrawGizmo()
	{
		Gizmos.color = m_color;
	}

	void OnDrawGizmos ()
	{
		if (m_isOnlySelected)
			return;

		DrawGizmo ();
	}

	void OnDrawGizmosSelected ()
	{
		if (!m_isOnlySelected)
			return;

		DrawGizmo ();
	}
}
