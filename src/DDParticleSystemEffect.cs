/*
 * Effect that restarts its particle system on take-off and disables itself once the system stops
 * or the wait limit passes.
 */
using System.Collections;
using UnityEngine;


public class DDParticleSystemEffect : DDEffect
{
    public ParticleSystem m_particleSystem;
    public float m_maxWaitTime = 4.0f;

    public override DDThing TakeOff()
    {
        base.TakeOff();

        m_particleSystem.Stop();
        m_particleSystem.Play();
        StartCoroutine(WorkOutAfterParticleStoppedOrAfterTime());

        return this;
    }

    private IEnumerator WorkOutAfterParticleStoppedOrAfterTime()
    {
        float startTime = Time.time;
        while (true)
        {
            // The check runs only every 0.5 s, so the object goes off up to about half a second
            // after the system stops or the limit passes.
            yield return new WaitForSeconds(0.5f);
            if (m_particleSystem.isStopped)
                break;

            if (Time.time - startTime > m_maxWaitTime)
                break;
        }

        m_gameObject.SetActive(false);
    }
}
