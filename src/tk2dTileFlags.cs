using System;
using UnityEngine;

[Flags]
public enum tk2dTileFlags
{
    None = 0,
    /// <summary>
    /// Flags use bits 24 to 26, so they never overlap values below 1 &lt;&lt; 24 (16777216).
    /// </summary>
    FlipX = 1 << 24, // x
    FlipY = 1 << 25, // y
    Rot90 = 1 << 26, // xy
}
