/*
 * Resets an achievement entry each time its object is enabled: the completed label is hidden and
 * the icon button is made non-interactive before AchivementNum is examined.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchivementUnlock : MonoBehaviour {
public int AchivementNum;
public Button Icon;
public Text TargetTxt;
public Text AcheivedTxt;
public Text Completed;
void OnEnable()
{
		Completed.gameObject.SetActive (false);
		Icon.interactable = false;
		// Cases 1 to 30 hold no statements, so after enabling, the entry stays in the reset state
		// whatever AchivementNum is.
		switch (AchivementNum) {
		case 1:
			break;
		case 2:
			break;
		case 3:
			break;
		case 4:
			break;
		case 5:
			break;
		case 6:
			break;
		case 7:
			break;
		case 8:
			break;
		case 9:
			break;
		case 10:
			break;
		case 11:
			break;
		case 12:
			break;
		case 13:
			break;
		case 14:
			break;
		case 15:
			break;
		case 16:
			break;
		case 17:
			break;
		case 18:
			break;
		case 19:
			break;
		case 20:
			break;
		case 21:
			break;
		case 22:
			break;
		case 23:
			break;
		case 24:
			break;
		case 25:
			break;
		case 26:
			break;
		case 27:
			break;
		case 28:
			break;
		case 29:
			break;
		case 30:
			break;
		}
}
}
