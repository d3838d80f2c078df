using UnityEngine;

/// <summary>
/// Root of the play UI, created once in the menu and kept across scenes.
/// </summary>
public class PlayAreaTotalUI : MonoBehaviour {

	public static PlayAreaTotalUI mee;
	public GameController gameController;

	void Awake () {
		mee = this;
		DontDestroyOnLoad (gameObject);
	}
}
