/*
 * Holds Inspector-assigned references to one card's glow object, cover object and icon image.
 */
using UnityEngine;
using UnityEngine.UI;

public  class AchivementCard : MonoBehaviour
{
	public GameObject GlowOject;
	public GameObject CardCover;
	public Image CardIcon;

}
