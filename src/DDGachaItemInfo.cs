/*
 * Declares an empty class with no fields, properties or methods.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class DDGachaItemInfo
{
}
