// Stand-in for the Unity engine's services: Time, Screen, Application, PlayerPrefs, WWW, Debug,
// Input and the yield instructions. PlayerPrefs keeps its values in a file, WWW does a real HTTP
// GET with a short timeout and gives empty text on failure.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public const float Step = 1f / 30;
		public static int frameCount { get; internal set; }
		public static float deltaTime { get { return Step; } }
		public static float time { get { return frameCount * Step; } }
		public static float timeScale = 1;
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Application
	{
		public static bool runInBackground;
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SurvivalGame");
		public static string loadedLevelName { get; internal set; } = "";
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void Quit() { Engine.quitRequested = true; Engine.Log("Application.Quit"); }
		public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }
	}

	public static class PlayerPrefs
	{
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, string> Load()
		{
			var values = new Dictionary<string, string>();
			if (File.Exists(FilePath))
				foreach (string line in File.ReadAllLines(FilePath))
				{
					int tab = line.IndexOf('\t');
					if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
				}
			return values;
		}
		public static bool HasKey(string key) { return Load().ContainsKey(key); }
		public static string GetString(string key) { return Load().TryGetValue(key, out string v) ? v : ""; }
		public static void SetString(string key, string value)
		{
			var values = Load();
			values[key] = value.Replace('\n', ' ').Replace('\t', ' ');
			Directory.CreateDirectory(Application.persistentDataPath);
			var lines = new List<string>();
			foreach (var pair in values) lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(FilePath, lines);
		}
	}

	public sealed class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(3) };
		readonly Task<string> request;
		public WWW(string url)
		{
			request = Task.Run(async () =>
			{
				try { return await client.GetStringAsync(url); }
				catch (Exception e) { Engine.Log("WWW " + url + " failed: " + e.Message); return ""; }
			});
		}
		public bool isDone { get { return request.IsCompleted; } }
		/// <summary>Frames run faster than real time here, so the frame that resumes a coroutine
		/// waiting on this request waits for its answer (at most the timeout).</summary>
		internal void Wait() { request.Wait(); }
		public string text { get { return isDone ? request.Result : ""; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32 }

	public struct Touch
	{
		public int fingerId, tapCount;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static Touch[] current = new Touch[0];
		internal static KeyCode keyDown;
		public static Touch[] touches { get { return current; } }
		public static int touchCount { get { return current.Length; } }
		public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && key == keyDown; }
	}

	/// <summary>Stand-in for the score service (leaderboard and achievements): it logs each report
	/// and answers that the user is not signed in.</summary>
	public static class Social
	{
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Engine.Log("[social] score " + score + " to " + board + ": not signed in");
			callback(false);
		}
		public static void ReportProgress(string achievement, double progress, Action<bool> callback)
		{
			Engine.Log("[social] progress " + progress + " on " + achievement + ": not signed in");
			callback(false);
		}
	}
}
