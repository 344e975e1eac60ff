/*
 * Plays background music on one AudioSource and effects on another, each with an integer volume
 * level that defaults to MaxVolumeLevel. A level becomes the source volume as level × 0.2, so 5
 * gives 1.0. PlayFx only queues a clip; LateUpdate plays the queue once per frame and then clears
 * it. Levels are written to PlayerPrefs only when SaveVolumeLevels is called.
 */
using System.Collections.Generic;
using UnityEngine;

public class DDSoundManager : MonoBehaviour {
    public const int MaxVolumeLevel = 5;

    public static DDSoundManager Instance;

    [SerializeField]
    private AudioSource m_bgmAudioSource;
    [SerializeField]
    private AudioSource m_fxAudioSource;

    private int m_bgmVolumeLevel = MaxVolumeLevel;
    public int BGMVolumeLevel {
        get { return m_bgmVolumeLevel; }
        // The setter applies the new volume at once but neither clamps it nor saves it.
        set {
            m_bgmVolumeLevel = value;
            ApplyBGMVolume();
        }
    }

    private int m_fxVolumeLevel = MaxVolumeLevel;
    public int FXVolumeLevel {
        get { return m_fxVolumeLevel; }
        set {
            m_fxVolumeLevel = value;
            ApplyFXVolume();
        }
    }

    /// <summary>
    /// Holds the clips requested this frame, each at most once, until LateUpdate plays and clears
    /// them.
    /// </summary>
    private List<AudioClip> m_toPlayfxList = new List<AudioClip>();

    void Awake() {
        Instance = this;
        // The loaded music level applies at once (effects take theirs on each play).
        LoadVolumeLevels();
        ApplyBGMVolume();
    }

    private void LateUpdate() {
        for (int ct = 0; ct < m_toPlayfxList.Count; ct++) {
            // The source volume already holds the level (level 3 gives 0.6), so the clip plays at scale 1.
            m_fxAudioSource.PlayOneShot(m_toPlayfxList[ct]);
        }

        m_toPlayfxList.Clear();
    }

    public void PauseBGM() {
        if (m_bgmAudioSource != null) {
            m_bgmAudioSource.Pause();
        }
    }

    public void ResumeBGM() {
        if (m_bgmAudioSource != null) {
            m_bgmAudioSource.UnPause();
        }
    }

    public void PlayFx(AudioClip audioClip) {
        ApplyFXVolume();

        if (audioClip != null) {
            // A clip already queued this frame is not added again, so ten requests for one clip in
            // a frame play it once.
            if (m_toPlayfxList.Contains(audioClip) == false) {
                m_toPlayfxList.Add(audioClip);
            }
        }
    }

    public void PlayBGM(AudioClip audioClip) {
        ApplyBGMVolume();

        if (m_bgmAudioSource != null) {
            m_bgmAudioSource.clip = audioClip;
            m_bgmAudioSource.Play();
        }
    }

    private void ApplyBGMVolume() {
        m_bgmAudioSource.volume = m_bgmVolumeLevel * 0.2f;
    }

    private void ApplyFXVolume() {
        m_fxAudioSource.volume = m_fxVolumeLevel * 0.2f;
    }

    public void SaveVolumeLevels() {
        PlayerPrefs.SetInt("bgm_volume_level", m_bgmVolumeLevel);
        PlayerPrefs.SetInt("fx_volume_level", m_fxVolumeLevel);

        PlayerPrefs.Save();
    }

    public void LoadVolumeLevels() {
        // A missing key falls back to MaxVolumeLevel. This method only sets the fields, so callers
        // must apply the volumes themselves.
        m_bgmVolumeLevel = PlayerPrefs.HasKey("bgm_volume_level") ? PlayerPrefs.GetInt("bgm_volume_level") : MaxVolumeLevel;
        m_fxVolumeLevel = PlayerPrefs.HasKey("fx_volume_level") ? PlayerPrefs.GetInt("fx_volume_level") : MaxVolumeLevel;
    }
}
