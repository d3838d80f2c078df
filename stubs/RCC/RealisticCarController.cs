// Stand-in for Realistic Car Controller as this project's modified copy is used: RCC_PlayerPrefsX, RCC_Settings, RCC_Camera, RCC_UIDashboardDisplay, RCC_AIWaypointsContainer.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

// Ints and bools are plain PlayerPrefs ints (the game reads some of the same keys through PlayerPrefs);
// int arrays and colours are comma-separated strings.
public static class RCC_PlayerPrefsX
{
	public static int GetInt(string key) => PlayerPrefs.GetInt(key);
	public static void SetInt(string key, int value) => PlayerPrefs.SetInt(key, value);
	public static bool GetBool(string key) => PlayerPrefs.GetInt(key) == 1;
	public static void SetBool(string key, bool value) => PlayerPrefs.SetInt(key, value ? 1 : 0);

	public static int[] GetIntArray(string key)
	{
		var s = PlayerPrefs.GetString(key);
		return s == "" ? new int[0] : s.Split(',').Select(v => int.Parse(v, CultureInfo.InvariantCulture)).ToArray();
	}
	public static void SetIntArray(string key, int[] value) =>
		PlayerPrefs.SetString(key, string.Join(",", value.Select(v => v.ToString(CultureInfo.InvariantCulture))));

	public static Color GetColor(string key)
	{
		var f = PlayerPrefs.GetString(key).Split(',').Select(v => v == "" ? 0 : float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
		return f.Length < 4 ? new Color(0, 0, 0, 0) : new Color(f[0], f[1], f[2], f[3]);
	}
	public static void SetColor(string key, Color c) =>
		PlayerPrefs.SetString(key, string.Join(",", new[] { c.r, c.g, c.b, c.a }.Select(v => v.ToString("R", CultureInfo.InvariantCulture))));
}

public class RCC_Settings
{
	static RCC_Settings instance;
	/// <summary>
	/// Made with new on first use in this stub; in Realistic Car Controller, RCC_Settings is a
	/// ScriptableObject loaded from Resources.
	/// </summary>
	public static RCC_Settings Instance => instance ??= new RCC_Settings();

	public AudioMixerGroup Music_Group = new AudioMixerGroup(new AudioMixer());
	public AudioMixerGroup SFX_Group = new AudioMixerGroup(new AudioMixer());
}

public class RCC_Camera : MonoBehaviour
{
	public enum CameraMode { TPS, FIXED, CINEMATIC }

	public static RCC_Camera mee;
	public CameraMode cameraMode;

	void Awake() { mee = this; }

	public void changeToFixexCameraMode() { cameraMode = CameraMode.FIXED; }
	public void changeToCinematicCameraMode() { cameraMode = CameraMode.CINEMATIC; }
}

public class RCC_UIDashboardDisplay : MonoBehaviour
{
	public static RCC_UIDashboardDisplay mee;

	public GameObject NormalTimer, mantainSpeedTimer, CountDownTimer, CheckPointsTarget, Position_Display, SpeedLimitChangedUI, MantainSpeedLimitUI;
	public Slider speedLimitSlider;
	public Text carMinSpeed, carMaxSpeed, speedLimitCountDownTimer, Car_GameTime;

	void Awake() { mee = this; }
}

public class RCC_AIWaypointsContainer : MonoBehaviour
{
	public List<Transform> waypoints = new List<Transform>();
}
