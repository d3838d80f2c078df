// The start: the host's part of running the game. Builds the scenes, starts the game on the menu, runs the
// frames and prints what the player would see; each argument is a menu button handler to click in turn
// ("Name" or "Name:argument"); --log shows the game's own prints.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

string scene = null, loading = null;
int errors = 0;

Host.LogToConsole = args.Contains("--log");
Scenes.Register();
Host.StartGame(AllSceneNames.MenuPage);
Run();

foreach (var click in args.Where(a => a != "--log"))
{
	var menu = MenuPageHandler.Instance;
	var parts = click.Split(':', 2);
	var handler = typeof(MenuPageHandler).GetMethod(parts[0]);
	Console.WriteLine("click " + click);
	if (!menu || handler == null)
	{
		Console.WriteLine(!menu ? "  no menu here to click" : "  the menu has no handler " + parts[0]);
		continue;
	}
	try { handler.Invoke(menu, parts.Skip(1).ToArray<object>()); }
	catch (System.Reflection.TargetInvocationException e) { Console.WriteLine("  error: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
	Run();
}

// Two seconds of frames, long enough for the cash counter and a loading page.
void Run()
{
	for (int i = 0; i < 120; i++)
	{
		Host.Frame();
		foreach (var e in Host.Errors.Skip(errors)) Console.WriteLine("  error: " + e.GetType().Name + ": " + e.Message);
		errors = Host.Errors.Count;
		var now = SceneManager.GetActiveScene().name;
		if (now != scene)
		{
			scene = now;
			Console.WriteLine("  scene " + scene + (Scenes.Built.Contains(scene) ? "" : " (the start builds no objects for it: it loads empty)"));
		}
		var loader = SceneLoader.sceneloader;
		if (loader && loader.LoadingText.text != loading)
			Console.WriteLine("  loading page: " + (loading = loader.LoadingText.text) + ", slider " + loader.myslider.value.ToString("0.00"));
	}
	var menu = MenuPageHandler.Instance;
	if (menu)
	{
		var shown = typeof(MenuPageHandler).GetFields().Where(f => f.FieldType == typeof(GameObject))
			.Select(f => (GameObject)f.GetValue(menu)).Where(g => g && g.activeInHierarchy && g.transform.parent == menu.transform).Select(g => g.name);
		Console.WriteLine("  menu: cash " + menu.GameCashText.text + ", rank " + menu.PlayerRankText.text + " (bar " + menu.RankPercent.fillAmount * 100 + " %)");
		Console.WriteLine("  shown: " + string.Join(", ", shown));
	}
	var bg = SoundController.Instance ? SoundController.Instance.BGSource : null;
	if (bg) Console.WriteLine("  music: " + (bg.isPlaying ? bg.clip.name : "none"));
}
