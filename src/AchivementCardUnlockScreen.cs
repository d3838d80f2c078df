/*
 * Shows a card-unlock panel: OpenPage activates it and sets the icon, Claim and Close just
 * deactivate it, and the Animate coroutine zeroes every object's scale, then pops each in from
 * zero width.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class AchivementCardUnlockScreen : MonoBehaviour {

	
	[SerializeField]
	private GameObject[] Objects;

	[SerializeField]
	private Button ClaimButton;

	public Image CardIcon;
	public Text CardTitle;

	public void OpenPage(Sprite Icon)
	{
		gameObject.SetActive (true);
		Debug.Log ("Icon:::::::: " + Icon.name);
		CardIcon.sprite = Icon;
	}
		
	public void Claim()
	{
		Close ();
	}

	public void Close()
	{
		Deactivate ();
	}

	void Deactivate()
	{
		gameObject.SetActive (false);
	}

	public IEnumerator Animate()
	{
		ResetObjects ();
		for (int i = 0; i < Objects.Length; i++) {
			// Full scale is restored first so ScaleFrom animates x from 0 back to 1; later objects
			// stay at zero until reached.
			Objects [i].transform.localScale = Vector3.one;
			iTween.ScaleFrom (Objects [i], iTween.Hash ("x", 0, "time", 0.45f, "easeType", iTween.EaseType.easeOutQuint));
			// Staggers starts by 0.15 s, so a fourth object begins at 0.45 s.
			yield return new WaitForSeconds (0.15f);
		}
	}

	void ResetObjects()
	{
		for (int i = 0; i < Objects.Length; i++) {
			Objects [i].transform.localScale = Vector3.zero;
		}
	}


}
