/*
 * Keeps each enabled component in LanguageHandler.observers. Enabling also applies the current
 * text for key unless a scene is loading.
 */
using UnityEngine;

public abstract class Observer : MonoBehaviour {
   

	public string key;

	public abstract void OnLanguageChanged(string value);


	public void OnEnable()
	{

		LanguageHandler.observers.Add(this);

		if (!LanguageHandler.isSceneLoading) 
		{
			OnLanguageChanged (LanguageHandler.GetCurrentLanguageText(key));
		}
	}

	private void OnDisable()
	{
		LanguageHandler.observers.Remove(this);
	}

}
