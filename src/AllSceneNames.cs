/*
 * Collects scene name strings as static fields so other scripts can refer to a scene by field. The
 * fields are not readonly, so any code can reassign them.
 */
using UnityEngine;

public class AllSceneNames : MonoBehaviour {

	public static string MenuPage = "MenuPage";
	public static string LevelSelectionPage = "LevelSelection";
	public static string UpgradePage = "carSelection";
	public static string GamePage_Day_1 = "GrandCanyonTheme_1";
	public static string GamePage_Night_1 = "GrandCanyon_NightTheme";

	public static string GamePage_Day_2 = "GrandCanyonTheme_2";
	public static string GamePage_Day_ICE = "GrandCanyonTheme_ICE";

	public static string MultiplayerSelectionPage = "MultiplayerPage";
	public static string LoadingPage = "LoadingPage";
}
