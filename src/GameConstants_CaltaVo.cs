/*
 * Holds shared file paths under Unity's persistent data folder, a set of fixed key strings and one
 * time-server URL as static members, so other code reads them without an instance.
 */
using UnityEngine;

public class GameConstants_CaltaVo : MonoBehaviour
{
	/// <summary>
	/// Each path is built once, when the static fields are first initialized, by appending the file
	/// name with a "/" separator.
	/// </summary>
	public static string LocalGameDataPath = Application.persistentDataPath + "/GameData.dat";

	public static string LocalAssetBundlePath = Application.persistentDataPath + "/AssetBundlePath.dat";

	public const string MENUAD_DOWNLOADED = "last_download_time";

	public const string INSTALLCOUNT_INCREASE = "CountIncreasedOnInstall";

	public const string CaltaVoAd = "caltavo_ad";

	public const string PreviousAdPkg = "previous_pkg";

	public const string NOTIFICATION_IDS = "NotificationIds";

	public const string DATE_TIME_URL = "https://timeserver.example/time.php";

	public const string LANGUAGE_INDEX = "LanguageIndex";
}
