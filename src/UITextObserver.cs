/*
 * Writes each language change's text into this object's Text component.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITextObserver : Observer
{
	Text textHolder;

	public override void OnLanguageChanged(string value)
	{
		textHolder = transform.GetComponent<Text>();

		textHolder.text = value;
	}
}
