/*
 * Each instance registers in a static list on Awake and leaves it on destroy. The static methods
 * find sound effects by type among the non-music entries, while music sources are only reached by
 * SetMusicMute. Both mute settings live in PlayerPrefs, with 1 meaning muted and 0, the default,
 * meaning on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//소리 하나 (E_SoundType) , 또는 배경음악 (isMusic)
[RequireComponent(typeof(AudioSource))]
public class SoundControl : MonoBehaviour
{
    [SerializeField] private E_SoundType soundType;
    [SerializeField] private bool isMusic;
    private AudioSource audioSource;
    private Coroutine loopRoutine;
    private static List<SoundControl> sounds = new List<SoundControl>();

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        sounds.Add(this);
        // Music reads the saved setting on wake, so sources created later still respect it.
        if (isMusic) audioSource.mute = GetMusicMute();
    }

    private void OnDestroy()
    {
        sounds.Remove(this);
    }

    private static SoundControl FindSound(E_SoundType _soundType)
    {
        for (int i = 0; i < sounds.Count; i++)
        {
            // Music sources are never matched. If several sources share a type, the earliest
            // registered one plays.
            if (!sounds[i].isMusic && sounds[i].soundType == _soundType)
            {
                return sounds[i];
            }
        }
        return null;
    }

    public static void PlaySound(E_SoundType _soundType)
    {
        // Effect mute is checked on each play rather than set on the AudioSource, which is why
        // SetSoundEffectMute does not loop over the sounds.
        if (GetSoundEffectMute()) return;
        SoundControl sound = FindSound(_soundType);
        if (sound != null) sound.audioSource.Play();
    }

    public static void SetPitch(E_SoundType _soundType, float _pitch)
    {
        SoundControl sound = FindSound(_soundType);
        if (sound != null) sound.audioSource.pitch = _pitch;
    }

    #region 음소거 (토글이 켜져 있으면 소리가 남)
    public static void SetMusicMute(bool _isOn)
    {
        // A toggle that is on means sound is on, so it is stored as 0.
        PlayerPrefs.SetInt("MusicMute", _isOn ? 0 : 1);
        PlayerPrefs.Save();
        for (int i = 0; i < sounds.Count; i++)
        {
            if (sounds[i].isMusic) sounds[i].audioSource.mute = !_isOn;
        }
    }

    public static void SetSoundEffectMute(bool _isOn)
    {
        PlayerPrefs.SetInt("SoundEffectMute", _isOn ? 0 : 1);
        PlayerPrefs.Save();
    }

    public static bool GetMusicMute()
    {
        return PlayerPrefs.GetInt("MusicMute", 0) == 1;
    }

    public static bool GetSoundEffectMute()
    {
        return PlayerPrefs.GetInt("SoundEffectMute", 0) == 1;
    }
    #endregion

    #region 반복 (룰렛 소리)
    public void StartLoop(float _interval)
    {
        // The previous loop is stopped first so that only one loop runs per source.
        StopLoop();
        loopRoutine = StartCoroutine(LoopRoutine(_interval));
    }

    public void StopLoop()
    {
        if (loopRoutine != null) StopCoroutine(loopRoutine);
        loopRoutine = null;
    }

    private IEnumerator LoopRoutine(float _interval)
    {
        while (true)
        {
            // Mute is checked on every tick, so muting in the middle of a loop silences it without
            // stopping the coroutine.
            if (!GetSoundEffectMute()) audioSource.Play();
            yield return new WaitForSeconds(_interval);
        }
    }
    #endregion
}
