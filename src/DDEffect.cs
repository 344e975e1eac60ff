/*
 * Base for pooled effects, carrying the code the effect pool fetches them by.
 */
using UnityEngine;


public class DDEffect : DDThing
{
    [SerializeField] protected EffectCodes m_effectCode;

    public EffectCodes EffectCode => m_effectCode;
}
