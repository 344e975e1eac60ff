/*
 * Pop-up panel that only registers itself as the static Instance on Awake.
 */
using UnityEngine;

public class DDBurnInFilterPanel : DDPopUpPanel
{

    public static DDBurnInFilterPanel Instance = null;

    protected new void Awake()
    {
        base.Awake();

        Instance = this;
    }
}
