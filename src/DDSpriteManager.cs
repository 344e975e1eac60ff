/*
 * Static helpers over tk2dSpriteAnimator that play clips by name, query playback, and set color,
 * scale or clip rect. Most helpers treat a null sprite by returning false or white, or by doing
 * nothing, rather than throwing.
 */
using UnityEngine;

/// <summary>
/// Sprite 매니저. tk2dSpriteAnimator를 쉽게 제어하기 위한 매니저.
/// </summary>
public class DDSpriteManager
{
    public static bool HasAnimation(tk2dSpriteAnimator sprite, string animationName)
    {
        int clipID = sprite.GetClipIdByName(animationName);
        // GetClipIdByName gives -1 when no clip has that name.
        if (clipID > -1)
        {
            return true;
        }
        return false;
    }

    public static bool PlayAnimation(tk2dSpriteAnimator sprite, string animationName, System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> endCallback = null)
    {
        if (sprite == null)
        {
            return false;
        }

        // The sprite is stopped before the name is checked. An empty or unknown name still leaves
        // the sprite stopped, and the call returns false.
        sprite.Stop();

        if (string.IsNullOrEmpty(animationName))
        {
            return false;
        }
        if (sprite.GetClipByName(animationName) == null)
        {
            return false;
        }

        // A null callback leaves any earlier completion callback in place. ClearEndCallback is the
        // way to remove it.
        if (endCallback != null)
        {
            sprite.AnimationCompleted = endCallback;
        }

        sprite.Play(animationName);

        return true;
    }

    public static bool IsPlayingAnimation(tk2dSpriteAnimator sprite)
    {
        if (sprite == null)
        {
            return false;
        }

        return sprite.Playing;
    }

    public static bool IsPlayingAnimation(tk2dSpriteAnimator sprite, string animationName)
    {
        if (sprite == null)
        {
            return false;
        }
        if (!IsPlayingAnimation(sprite))
        {
            return false;
        }

        // This is reached only while playing, so a stopped sprite whose last clip had this name
        // still gives false.
        if (sprite.CurrentClip.name != animationName)
        {
            return false;
        }

        return true;
    }

    public static void ClearEndCallback(tk2dSpriteAnimator sprite)
    {
        // There is no null check here, so sprite must not be null.
        sprite.AnimationCompleted = null;
    }

    public static Color GetColor(tk2dSpriteAnimator sprite)
    {
        if (sprite == null)
        {
            return Color.white;
        }

        return sprite.Sprite.color;
    }

    public static void SetColor(tk2dSpriteAnimator sprite, Color32 color)
    {
        if (sprite == null)
        {
            return;
        }

        // The Color32 converts implicitly to the sprite's Color.
        sprite.Sprite.color = color;
    }

    public static void SetScale(tk2dSpriteAnimator sprite, float scaleRate)
    {
        if (sprite != null)
        {
            // Scales all three axes equally; 0.5 halves the sprite.
            sprite.transform.localScale = Vector3.one * scaleRate;
        }
    }

    public static void SetScale(tk2dSpriteAnimator sprite, Vector3 scaleVect)
    {
        if (sprite != null)
        {
            sprite.transform.localScale = scaleVect;
        }
    }

    public static void ClipRect(tk2dClippedSprite sprite, float x, float y, float width, float height)
    {
        if (sprite != null)
        {
            sprite.ClipRect = new Rect(x, y, width, height);
        }
    }

    public static void Fade(tk2dSpriteAnimator sprite, float alpha, float duration)
    {
        if( sprite!=null )
        {
        }
    }
}
