using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestSetup
{
	[ModuleInitializer]
	internal static void Init()
	{
		var dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
		System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
		System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
	}
}

/// <summary>
/// Each test starts as a fresh run of the game: a new engine, the game's statics at their starting values,
/// no saved data, then the first-launch defaults. A message method that throws fails the test.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		ResetStatics();
		Host.Reset();
		Host.LogToConsole = false;
		foreach (var file in Directory.GetFiles(Application.persistentDataPath)) File.Delete(file);
		Host.Boot();
	}

	public virtual void Dispose()
	{
		var errors = Host.Errors.ToList();
		Host.Errors.Clear();
		Assert.True(errors.Count == 0, string.Join("\n", errors.Select(e => e.ToString())));
	}

	/// <summary>A restart of the game: the process's statics and objects go, the saved data stays.</summary>
	protected static void Restart()
	{
		Host.Quit();
		ResetStatics();
		Host.Reset(keepSaves: true);
		Host.LogToConsole = false;
		Host.Boot();
	}

	static void ResetStatics()
	{
		foreach (var asm in new[] { typeof(GamePrefs).Assembly, typeof(Host).Assembly })
			foreach (var t in asm.GetTypes())
			{
				if (t.Name.Contains('<') || t.IsGenericTypeDefinition) continue;
				foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
				if (t.TypeInitializer != null) RunAgain(t.TypeInitializer);
			}
	}

	// Reflection runs a type initializer only once; a call emitted to it runs it again.
	static void RunAgain(ConstructorInfo cctor)
	{
		var m = new System.Reflection.Emit.DynamicMethod("cctor", null, Type.EmptyTypes, cctor.DeclaringType.Module, true);
		var il = m.GetILGenerator();
		il.Emit(System.Reflection.Emit.OpCodes.Call, cctor);
		il.Emit(System.Reflection.Emit.OpCodes.Ret);
		m.Invoke(null, null);
	}

	// ---- building a screen the way its scene holds it

	protected static GameObject Go(string name = "go", GameObject parent = null, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.SetActive(active);
		return go;
	}

	protected static T Add<T>(string name = null, GameObject parent = null, bool active = true) where T : Component =>
		Go(name ?? typeof(T).Name, parent, active).AddComponent<T>();

	protected static Text Label(GameObject parent = null, string name = "text") => Add<Text>(name, parent);

	/// <summary>Sets a serialized field (public or private) as the scene would.</summary>
	protected static void Set(object target, string field, object value) => FieldOf(target, field).SetValue(target, value);
	protected static T Get<T>(object target, string field) => (T)FieldOf(target, field).GetValue(target);

	static FieldInfo FieldOf(object target, string field)
	{
		for (var t = target.GetType(); t != null; t = t.BaseType)
		{
			var f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f != null) return f;
		}
		throw new MissingFieldException(target.GetType().Name, field);
	}

	/// <summary>Calls a method as a button, Invoke or animation event would, whatever its access.</summary>
	protected static object Call(object target, string method, params object[] args)
	{
		var m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			.First(x => x.Name == method && x.GetParameters().Length == args.Length);
		try { return m.Invoke(target, args); }
		catch (TargetInvocationException e) { throw e.InnerException; }
	}

	protected static void Frames(int n = 1) => Host.Frames(n);
	protected static void Seconds(float s) => Host.Run(s);
	protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
}
