using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

public class SoundTests : GameTest
{
	static readonly string[] Effects = { "ButtonSource", "SpecialButtonSource", "LevelCompleteSource", "MenuEventsSource", "CarSelectionSource", "PaintSoundSource", "TimerCollection", "ProfileAnimation", "RaceButtonSound" };

	// The menu's SoundController: a source per sound, each with its clip, and three background clips.
	static SoundController Controller()
	{
		var sc = Add<SoundController>();
		foreach (var f in Effects.Append("BGSource").Append("PopupAudioSource"))
			Set(sc, f, Source(sc.gameObject, f));
		Set(sc, "BgClips", new[] { Clip("track1"), Clip("track2"), Clip("track3") });
		foreach (var f in new[] { "PopupSound", "PopupProfileSound", "PopupNoSound" }) Set(sc, f, Clip(f));
		return sc;
	}

	static AudioClip Clip(string name) => new AudioClip { name = name };
	static AudioSource Source(GameObject parent, string name)
	{
		var s = Add<AudioSource>(name, parent);
		s.clip = name == "PopupAudioSource" ? null : Clip(name);
		return s;
	}
	static float Db(AudioMixerGroup group, string parameter) => group.audioMixer.GetFloat(parameter, out var v) ? v : float.NaN;

	[Fact]
	public void MusicAndSoundsOnFromTheFirstLaunchAndOneOfTheTwoTracksPlaysAcrossScenes()
	{
		var sc = Controller();
		Frames(1);
		Assert.Equal(-7f, Db(RCC_Settings.Instance.Music_Group, "MusicVolume"));
		Assert.Equal(0f, Db(RCC_Settings.Instance.SFX_Group, "SoundVolume"));
		Assert.Equal(0f, Db(RCC_Settings.Instance.SFX_Group, "CarSound"));

		for (int i = 0; i < 40; i++) sc.PlayBG();
		Assert.Equal(new[] { "track1", "track2" }, sc.BGSource.played.Select(c => c.name).Distinct().OrderBy(n => n));
		Assert.Equal(.75f, sc.BGSource.volume);

		Host.LoadSceneNow(AllSceneNames.LevelSelectionPage);
		Frames(1);
		Assert.Same(sc, SoundController.Instance);
		Assert.True(sc.BGSource.isPlaying);
	}

	[Theory]
	[InlineData(0, 1, -80f, 0f)]
	[InlineData(1, 0, -7f, -80f)]
	public void SettingsMuteAndRestoreMusicAndSoundsOnTheMixer(int music, int sound, float musicDb, float soundDb)
	{
		RCC_PlayerPrefsX.SetInt(GamePrefs.MusicStatus, music);
		RCC_PlayerPrefsX.SetInt(GamePrefs.SoundStatus, sound);
		var sc = Controller();
		Frames(1);
		AssertMixer(musicDb, soundDb);

		RCC_PlayerPrefsX.SetInt(GamePrefs.MusicStatus, 1 - music);
		RCC_PlayerPrefsX.SetInt(GamePrefs.SoundStatus, 1 - sound);
		sc.CheckMusic();
		sc.CheckSound();
		AssertMixer(music == 0 ? -7f : -80f, sound == 0 ? 0f : -80f);
	}

	static void AssertMixer(float musicDb, float soundDb)
	{
		Assert.Equal(musicDb, Db(RCC_Settings.Instance.Music_Group, "MusicVolume"));
		Assert.Equal(soundDb, Db(RCC_Settings.Instance.SFX_Group, "SoundVolume"));
		Assert.Equal(soundDb, Db(RCC_Settings.Instance.SFX_Group, "CarSound"));
	}

	[Fact]
	public void EffectAndPopupSoundsPlayTheirClipsAndASourceWithoutAClipStaysSilent()
	{
		var sc = Controller();
		Frames(1);
		foreach (var m in new[] { "PlayButtonSound", "PlaySpecialButtonSound", "PlayLevelCompleteMusic", "PlayMenuEventSound", "CarSelectionChangeSound", "PlayPaintSound", "PlayTimerCollectionSound", "PlayProfileAnimationSound", "PlayRaceButtonSound" })
			Call(sc, m);
		foreach (var f in Effects)
			Assert.Equal(f, Assert.Single(Get<AudioSource>(sc, f).played).name);

		var popup = Get<AudioSource>(sc, "PopupAudioSource");
		sc.PlayPopupSound(PopupSoundType.PopupProfile);
		sc.PlayPopupSound(PopupSoundType.PopupNo);
		sc.PlayPopupSound(PopupSoundType.PopupOpen);
		Assert.Equal(new[] { "PopupProfileSound", "PopupNoSound", "PopupSound" }, popup.played.Select(c => c.name));

		sc.RaceButtonSound.clip = null;
		Set(sc, "ButtonSource", null);
		sc.PlayRaceButtonSound();
		sc.PlayButtonSound();
		Assert.Single(sc.RaceButtonSound.played);
	}
}
