/*
 * Sets a dropdown to the current language index and passes the chosen caption to LanguageHandler.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectLanguageHandler : MonoBehaviour {
public Dropdown dropDownListMultiLanguage;

	void Awake () {
		dropDownListMultiLanguage.value = LanguageHandler.currentLanguageIndex;
		
	}
	
	public void SelectLanguage()
	{
		LanguageHandler.Instance.SetLanguageIndex (dropDownListMultiLanguage.captionText.text);
	}
}
