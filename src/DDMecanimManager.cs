/*
 * Static helpers that drive an Animator by state name. HasAnimation always returns false, GetColor
 * always returns white, and SetColor and Fade have no effect.
 */
using UnityEngine;

public class DDMecanimManager {
    public static bool HasAnimation(Animator animator, string animationName) {
        return false;
    }

    /// <summary>
    /// blend and startTime are never read; the named state starts through Animator.Play on its
    /// default layer.
    /// </summary>
    public static bool PlayAnimation(Animator animator, string animationName, bool blend = false, float startTime = 0.0f) {
        if (animator == null) {
            return false;
        }

        if (string.IsNullOrEmpty(animationName) == true) {
            return false;
        }

        animator.Play(animationName);
        return true;
    }

    public static bool IsPlayingAnimation(Animator animator) {
        if (animator == null) {
            return false;
        }

        // Any non-null clip info array, even an empty one, counts as playing.
        if (animator.GetCurrentAnimatorClipInfo(0) == null) {
            return false;
        }

        return true;
    }

    public static bool IsPlayingAnimation(Animator animator, string animationName) {
        if (animator == null) {
            return false;
        }

        if (!IsPlayingAnimation(animator)) {
            return false;
        }

        // Only a layer-0 state whose full path is "Base Layer." followed by the name matches; for
        // example, "Run" matches "Base Layer.Run".
        if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer." + animationName)) {
            return false;
        }

        // normalizedTime counts plays of the state: past 1 it has played through once.
        if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 1.0f) {
            return false;
        }

        return true;
    }

    public static Color GetColor(Animator animator) {
        return Color.white;
    }

    public static void SetColor(Animator animator, Color32 color) {
    }

    public static void SetScale(Animator animator, float scaleRate) {
        // Sets a uniform local scale, so 2 gives (2, 2, 2); a null animator is ignored.
        if (animator != null)
            animator.transform.localScale = Vector3.one * scaleRate;
    }

    public static void SetScale(Animator animator, Vector3 scaleVect) {
        if (animator != null)
            animator.transform.localScale = scaleVect;
    }

    public static void Fade(Animator animator, float alpha, float duration) {
    }
}
