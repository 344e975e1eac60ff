/*
 * Fade sign that registers itself as the static Instance on Awake.
 */
using UnityEngine;

public class DDMissSign : DDFadeSign
{
    public static DDMissSign Instance = null;

    protected new void Awake()
    {
        base.Awake();

        Instance = this;
    }
}
