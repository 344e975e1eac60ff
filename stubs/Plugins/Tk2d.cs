// Stands in for 2D Toolkit's sprites and sprite animation: tk2dBaseSprite (a colour), tk2dSprite, tk2dClippedSprite
// (a clip rectangle), tk2dSpriteAnimationClip, tk2dSpriteAnimation (a library of clips) and tk2dSpriteAnimator, which
// plays a named clip of its Library for the clip's length (frames / fps) and then, for a Once clip, stops and calls
// AnimationCompleted. Nothing is drawn; the host's blank clips are the placeholder art. The library is a data asset
// (a ScriptableObject the host makes with new) rather than the plug-in's prefab component, so clones share it.
using System;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
    [SerializeField] Color _color = Color.white;

    public Color color { get { return _color; } set { _color = value; } }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dClippedSprite : tk2dBaseSprite
{
    [SerializeField] Rect _clipRect = new Rect(0f, 0f, 1f, 1f);

    public Rect ClipRect { get { return _clipRect; } set { _clipRect = value; } }
}

[Serializable]
public class tk2dSpriteAnimationClip
{
    public enum WrapMode { Loop, Once }

    public string name = "";
    public float fps = 30f;
    public int frameCount = 1;
    public WrapMode wrapMode = WrapMode.Loop;
}

public class tk2dSpriteAnimation : ScriptableObject
{
    public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

    public int GetClipIdByName(string name)
    {
        for (int i = 0; i < clips.Length; i++)
            if (clips[i] != null && clips[i].name == name) return i;
        return -1;
    }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public tk2dSpriteAnimation Library;
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

    tk2dSpriteAnimationClip currentClip;
    float clipTime;
    bool playing;

    public bool Playing { get { return playing; } }
    public tk2dSpriteAnimationClip CurrentClip { get { return currentClip; } }
    public tk2dBaseSprite Sprite { get { return GetComponent<tk2dBaseSprite>(); } }

    public int GetClipIdByName(string name) { return Library != null ? Library.GetClipIdByName(name) : -1; }

    public tk2dSpriteAnimationClip GetClipByName(string name)
    {
        int id = GetClipIdByName(name);
        return id < 0 ? null : Library.clips[id];
    }

    // Starts the clip from its beginning, even when it is already playing.
    public void Play(string name)
    {
        tk2dSpriteAnimationClip clip = GetClipByName(name);
        if (clip == null)
        {
            Debug.LogError("Unable to find clip named '" + name + "' in library");
            return;
        }
        currentClip = clip;
        clipTime = 0f;
        playing = true;
    }

    public void Stop() { playing = false; }

    public void UpdateAnimation(float deltaTime)
    {
        if (!playing) return;
        clipTime += deltaTime;
        float length = currentClip.fps > 0f ? currentClip.frameCount / currentClip.fps : 0f;
        if (currentClip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && clipTime >= length)
        {
            playing = false;
            if (AnimationCompleted != null) AnimationCompleted(this, currentClip);
        }
    }

    public virtual void LateUpdate() { UpdateAnimation(Time.deltaTime); }
}
