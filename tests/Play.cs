// Runs the game through the host's scenes, as the host joins it, and reads what it drew and logged.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Holds static helpers and a static log shared by every test, which is why the assembly attribute
/// above runs tests one at a time.
/// </summary>
static class Play
{
	static StringWriter log = new StringWriter();

	static Play() { Scenes.Register(); }

	public static void Load(string scene, Action before = null)
	{
		// Resets the engine and deletes the persistent folder so no saved state carries over. It
		// gives Engine a fresh log so Logged sees only this test's lines, and before runs ahead of
		// the scene load.
		Engine.Reset();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests");
		if (Directory.Exists(Application.persistentDataPath)) Directory.Delete(Application.persistentDataPath, true);
		Engine.log = log = new StringWriter();
		before?.Invoke();
		Engine.LoadLevel(scene);
		Engine.Frame();
	}

	/// <summary>
	/// Matches the whole text exactly and returns the first drawn control, or null.
	/// </summary>
	public static DrawnControl Find(string text) { return Engine.Drawn.FirstOrDefault(d => d.text == text); }

	public static void Press(DrawnControl control) { Engine.Click(control.rect.x + control.rect.width / 2, control.rect.y + control.rect.height / 2); }
	public static void Press(string text)
	{
		DrawnControl control = Find(text);
		Assert.True(control != null, "no control \"" + text + "\" on screen");
		Press(control);
	}

	public static void Until(Func<bool> done, float seconds = 5)
	{
		// Steps at most seconds / Time.deltaTime frames, for example 250 for 5 s at 0.02. The
		// final assert re-checks done, so a timeout fails the test.
		for (int i = 0; i < seconds / Time.deltaTime && !done(); i++) Engine.Frame();
		Assert.True(done());
	}

	public static void InMap()
	{
		Load("Lobby");
		Until(() => Find("Create Room") != null);
		Press("Create Room");
		Until(() => Application.loadedLevelName == "Map");
		Engine.Frame();
	}

	/// <summary>Picks a role on the role menu (1 man, 2 woman, 3 monster) and presses Respawn.</summary>
	public static void PickAndRespawn(int role)
	{
		// Role buttons are the drawn buttons with empty text, taken in drawn order.
		Press(Engine.Drawn.Where(d => d.kind == "Button" && d.text == "").ElementAt(role - 1));
		Press("Respawn");
		Engine.Frame();
	}

	public static GameObject Spawn(int role = 1)
	{
		InMap();
		PickAndRespawn(role);
		return GameObject.FindWithTag(role == 3 ? "Monster" : "Player");
	}

	/// <summary>How many logged lines hold the text.</summary>
	public static int Logged(string text) { return log.ToString().Split('\n').Count(l => l.Contains(text)); }

	/// <summary>
	/// GameObject.Find returns null for a missing or inactive object, so this throws rather than
	/// returning null.
	/// </summary>
	public static T Of<T>(string objectName) where T : Component { return GameObject.Find(objectName).GetComponent<T>(); }
}
