/*
 * Builds a menu scene in code with text, 3D text, mesh, image and sprite observers, a language
 * handler and a dropdown-driven selector, then checks how they behave together. Each test loads
 * that scene through LoadMenu and checks four things: switching the dropdown relabels every
 * observer, the choice survives a restart, every listed key exists in both languages, and a second
 * load keeps one handler. The fields hold whatever the latest LoadMenu created, so they are
 * reassigned on every load and read only after it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LanguageTests : GameTest
{
	/// <summary>
	/// Two distinct sprites, one per language in dropdown order; the tests compare them by
	/// reference with Assert.Same, so index 0 belongs to the first language and index 1 to the
	/// second.
	/// </summary>
	readonly Sprite[] flags = { new Sprite(), new Sprite() };
	Dropdown dropdown;
	Text label;
	TextMesh mesh3D, mesh;
	Image image;
	SpriteRenderer sprite;

	// The menu's language objects. The observers come first, so they wake before the handler has
	// read the languages and wait for the scene to be in.
	void LoadMenu()
	{
		Host.RegisterScene("MenuPage", () =>
		{
			var text = Add<UITextObserver>("label");
			text.key = "LEVEL";
			label = text.gameObject.AddComponent<Text>();
			var text3D = Add<UITextObserver3D>("label3D");
			text3D.key = "Loading";
			text3D.textHolder = mesh3D = text3D.gameObject.AddComponent<TextMesh>();
			var textMesh = Add<TextObserver>("mesh");
			textMesh.key = "OWNED";
			textMesh.textHolder = mesh = textMesh.gameObject.AddComponent<TextMesh>();
			var img = Add<ImageObserver>("image");
			// The image and sprite observers get an empty key; the tests expect them to swap
			// sprites from sourceSprites by language, not to show looked-up text.
			img.key = "";
			img.sourceSprites = flags;
			img.targetImg = image = img.gameObject.AddComponent<Image>();
			var spr = Add<SpriteeObserver>("sprite");
			spr.key = "";
			spr.sourceSprites = flags;
			spr.targetImg = sprite = spr.gameObject.AddComponent<SpriteRenderer>();
			Add<LanguageHandler>();
			var select = Add<SelectLanguageHandler>("settings");
			// The dropdown hangs under the selector's object, and its option order matters: value
			// 1 is the second language, as the assertions rely on.
			dropdown = select.dropDownListMultiLanguage = Add<Dropdown>("dropdown", select.gameObject);
			dropdown.AddOptions(new List<string> { "English", "Español" });
			dropdown.captionText = Label(dropdown.gameObject);
			// Setting dropdown.value in a test fires onValueChanged, and this listener is what
			// carries that change to SelectLanguage.
			dropdown.onValueChanged.AddListener(_ => select.SelectLanguage());
		});
		// The assertions right after LoadMenu rely on the scene being fully in, observers already
		// labelled, once this returns.
		Host.LoadSceneNow("MenuPage");
	}

	[Fact]
	public void ChoosingALanguageRelabelsTheScreenAndIsKept()
	{
		LoadMenu();
		Assert.Equal(("LEVEL", "Loading", "OWNED"), (label.text, mesh3D.text, mesh.text));
		Assert.Same(flags[0], image.sprite);
		Assert.Same(flags[0], sprite.sprite);

		// Switching to the second language must relabel every observer already in the scene with
		// no frame passing.
		dropdown.value = 1;

		Assert.Equal(("NIVEL", "Cargando", "COMPRADO"), (label.text, mesh3D.text, mesh.text));
		Assert.Same(flags[1], image.sprite);
		Assert.Same(flags[1], sprite.sprite);

		// Restart and a fresh load check that the choice is kept: dropdown, labels and sprite must
		// come back on the second language without being set again.
		Restart();
		LoadMenu();
		Assert.Equal(1, dropdown.value);
		Assert.Equal(("NIVEL", "Cargando", "COMPRADO"), (label.text, mesh3D.text, mesh.text));
		Assert.Same(flags[1], sprite.sprite);
	}

	[Fact]
	public void EveryKeyTheCodeAsksForIsInBothLanguagesAndAMissingOneIsBlank()
	{
		LoadMenu();
		string[] keys = { "OWNED", "LOCKED", "FULL", "LEVEL", "SELECTED", "SELECT", "Loading", "Total Wins",
			"You Are Eliminated", "Eliminated", "Minimum Speed", "Maximum Speed" };
		foreach (var language in new[] { "English", "Español" })
		{
			LanguageHandler.Instance.SetLanguageIndex(language);
			// Each listed key must give non-empty text in both languages, while an unknown key
			// gives an empty string rather than failing.
			Assert.All(keys, key => Assert.NotEqual("", LanguageHandler.GetCurrentLanguageText(key)));
			Assert.Equal("", LanguageHandler.GetCurrentLanguageText("Unknown"));
		}
	}

	[Fact]
	public void OnceTheSceneIsInObserversUpdateThemselvesAndTheHandlerIsKept()
	{
		LoadMenu();
		var handler = LanguageHandler.Instance;
		dropdown.value = 1;

		// The popup is made inactive and switched on only after the language changed, so its text
		// can only come from the observer reading the current language when enabled.
		var popup = Add<UITextObserver>("popup", active: false);
		popup.key = "SELECT";
		var popupText = popup.gameObject.AddComponent<Text>();
		popup.gameObject.SetActive(true);
		Assert.Equal("SELECCIONAR", popupText.text);

		// A second load adds another LanguageHandler; after a frame the first must still be
		// Instance and the newcomer gone, with the saved language still applied.
		LoadMenu();
		Frames();
		Assert.Same(handler, LanguageHandler.Instance);
		Assert.Single(Object.FindObjectsOfType<LanguageHandler>());
		Assert.Equal("NIVEL", label.text);
		Assert.Equal(1, dropdown.value);
	}
}
