using UnityEngine;

/// <summary>
///  This uses UI Time.deltaTime instead of Game Time.deltaTime 
/// </summary>
[AddComponentMenu("2D Toolkit/UI/Core/tk2dUISpriteAnimator")]
public class tk2dUISpriteAnimator : tk2dSpriteAnimator {
    /// <summary>
    /// Advances with UI time, so the animation keeps playing while Time.timeScale is 0.
    /// </summary>
    public override void LateUpdate()
    {
        UpdateAnimation(tk2dUITime.deltaTime);
    }
}
