/*
 * Plays the game's interface sounds and background music through one persistent instance reached
 * via the static Instance, and sets the music and effects mixer levels from saved on/off
 * preferences. Each Play method drives its own AudioSource and plays only when the source and its
 * clip are assigned, so a missing reference skips the sound. Start applies the saved preferences
 * once.
 */
using System; using System.Collections.Generic; using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class SoundController : MonoBehaviour
{
    public static SoundController Instance;

    [SerializeField] AudioSource ButtonSource, SpecialButtonSource, LevelCompleteSource,
        MenuEventsSource, PopupAudioSource, CarSelectionSource, PaintSoundSource;

    public AudioSource BGSource;

    public AudioSource RaceButtonSound;

    [SerializeField] AudioSource TimerCollection;
    [SerializeField] AudioSource ProfileAnimation;

    [SerializeField] AudioClip[] BgClips;
    [SerializeField] AudioClip PopupSound, PopupProfileSound, PopupNoSound;

    /// <summary>
    /// Sixteen entries alternating 1 and 0, so a random pick returns each index half the time;
    /// BgClips needs at least two clips.
    /// </summary>
    int[] randomNumber = new int[] {1, 0, 1, 0, 1, 0, 1, 0, 1, 0, 1, 0, 1, 0, 1, 0};

    void Awake()
    {
        // The latest instance to wake replaces Instance, and DontDestroyOnLoad keeps it alive
        // across scene loads.
        Instance = this;
        DontDestroyOnLoad(this);
    }

    void Start()
    {
        CheckMusic();
        CheckSound();
    }

    public void PlayBG()
    {
        // Random.Range with int arguments excludes the upper bound, so the pick spans indices 0 to
        // 15 of randomNumber.
        BGSource.clip = BgClips[randomNumber[Random.Range(0, randomNumber.Length)]];
        BGSource.volume = .75f;
        if (BGSource && BGSource.clip) BGSource.Play();
    }

    public void PlayButtonSound()
    {
        if (ButtonSource && ButtonSource.clip) ButtonSource.Play();
    }

    public void PlaySpecialButtonSound()
    {
        if (SpecialButtonSource && SpecialButtonSource.clip) SpecialButtonSource.Play();
    }

    public void CarSelectionChangeSound()
    {
        if (CarSelectionSource && CarSelectionSource.clip) CarSelectionSource.Play();
    }

    public void PlayMenuEventSound()
    {
        if (MenuEventsSource && MenuEventsSource.clip) MenuEventsSource.Play();
    }

    public void PlayLevelCompleteMusic()
    {
        if (LevelCompleteSource && LevelCompleteSource.clip) LevelCompleteSource.Play();
    }


    public void PlayTimerCollectionSound()
    {
        if (TimerCollection && TimerCollection.clip) TimerCollection.Play();
    }

    public void CheckMusic()
    {
        // A stored status of 0 means off and sets -80 dB, the mixer's floor, which silences the
        // group; any other value restores -7 dB.
        if (RCC_PlayerPrefsX.GetInt(GamePrefs.MusicStatus) == 0)
            RCC_Settings.Instance.Music_Group.audioMixer.SetFloat("MusicVolume", -80f);
        else
            RCC_Settings.Instance.Music_Group.audioMixer.SetFloat("MusicVolume", -7f);
    }

    public void CheckSound()
    {
        // Sound off silences both the general effects and car sounds parameters together; on
        // returns both to 0 dB.
        if (RCC_PlayerPrefsX.GetInt(GamePrefs.SoundStatus) == 0)
        {
            RCC_Settings.Instance.SFX_Group.audioMixer.SetFloat("SoundVolume", -80f);
            RCC_Settings.Instance.SFX_Group.audioMixer.SetFloat("CarSound", -80f);
        }
        else
        {
            RCC_Settings.Instance.SFX_Group.audioMixer.SetFloat("SoundVolume", 0f);
            RCC_Settings.Instance.SFX_Group.audioMixer.SetFloat("CarSound", 0f);
        }
    }

    public void PlayPopupSound(PopupSoundType popupSoundType)
    {
        // A value matching no case leaves the previous clip assigned, so that clip plays again.
        switch (popupSoundType)
        {
            case PopupSoundType.PopupOpen:
                PopupAudioSource.clip = PopupSound;
                break;
            case PopupSoundType.PopupProfile:
                PopupAudioSource.clip = PopupProfileSound;
                break;
            case PopupSoundType.PopupNo:
                PopupAudioSource.clip = PopupNoSound;
                break;

        }

        if (PopupAudioSource.clip != null) PopupAudioSource.Play();
    }

    public void PlayProfileAnimationSound()
    {
        if (ProfileAnimation && ProfileAnimation.clip) ProfileAnimation.Play();
    }

    public void PlayPaintSound()
    {
        if (PaintSoundSource && PaintSoundSource.clip) PaintSoundSource.Play();
    }

    public void PlayRaceButtonSound()
    {
        if (RaceButtonSound && RaceButtonSound.clip) RaceButtonSound.Play();
    }
}
