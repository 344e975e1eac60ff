/*
 * Warhead that shows its hit effects on touching a 3D collider named Floor, and hides itself if it
 * is one-shot.
 */
using UnityEngine;


public class DDBomb : DDWarhead
{
    protected void OnTriggerEnter(Collider otherCol)
    {
        if (otherCol.name.Equals("Floor"))
        {
            ShowAttackSuccessEffects();
            if(m_isOneShot)
                m_gameObject.SetActive(false);
        }
    }
}
