/*
 * Writes each language change's text into the assigned TextMesh.
 */
using UnityEngine;

public class UITextObserver3D : Observer
{
	public TextMesh textHolder;

	public override void OnLanguageChanged(string value)
	{
		textHolder.text = value;
	}
}
