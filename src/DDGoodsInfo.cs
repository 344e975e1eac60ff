/*
 * Declares an empty class with no fields, properties or methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class DDGoodsInfo
{
}
