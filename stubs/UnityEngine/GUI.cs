// Stand-in for the Unity engine's immediate-mode GUI (GUI, GUILayout, GUIStyle, GUISkin).
// Every control drawn is recorded with its screen rectangle and text, so the host can print the
// screen; a pending click goes to the first Button or TextField drawn under it, and typed text to
// the focused TextField.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Serializable]
	public class GUIStyle
	{
		public int fontSize;
		public float fixedWidth;
	}

	public class GUISkin : Object
	{
		public GUIStyle verticalScrollbar = new GUIStyle();
		public GUIStyle verticalScrollbarThumb = new GUIStyle();
	}

	public sealed class GUILayoutOption
	{
		internal bool isWidth;
		internal float value;
	}

	/// <summary>One control as drawn in the last frame, in screen pixels from the top-left.</summary>
	public sealed class DrawnControl
	{
		public string kind, text;
		public Rect rect;
		public bool focused;
		public override string ToString() { return kind + " [" + rect + "] \"" + text.Replace("\n", "\\n") + "\"" + (focused ? " (focused)" : ""); }
	}

	public static class GUI
	{
		static GUISkin current;
		static readonly GUISkin defaultSkin = new GUISkin { name = "default" };
		public static GUISkin skin { get { return current ?? defaultSkin; } set { current = value; } }
		public static bool changed;

		internal static List<DrawnControl> drawn = new List<DrawnControl>();
		internal static Vector2? click;
		internal static bool clickUsed, clickFocused;
		internal static string typed;
		internal static Rect? focus;
		internal static Vector2 origin;
		internal static Rect clip;
		internal static float layoutY;
		static readonly Stack<(Vector2, Rect, float)> scrolls = new Stack<(Vector2, Rect, float)>();

		internal static void BeginPass()
		{
			current = null;
			drawn = new List<DrawnControl>();
			clickUsed = clickFocused = false;
			origin = Vector2.zero;
			clip = new Rect(0, 0, Screen.width, Screen.height);
			scrolls.Clear();
		}
		internal static void BeginBehaviour() { changed = false; layoutY = 0; }

		internal static Rect Record(string kind, Rect rect, string text)
		{
			var screen = new Rect(rect.x + origin.x, rect.y + origin.y, rect.width, rect.height);
			drawn.Add(new DrawnControl { kind = kind, rect = screen, text = text, focused = kind == "TextField" && focus.Equals(screen) });
			return screen;
		}
		static bool Clicked(Rect screen)
		{
			if (click == null || clickUsed || !clip.Contains(click.Value) || !screen.Contains(click.Value)) return false;
			clickUsed = true;
			return true;
		}

		public static void Label(Rect position, string text) { Record("Label", position, text); }
		/// <summary>
		/// The style is ignored in this stub, unlike Unity, which draws and sizes the text with it;
		/// the other overloads taking a GUIStyle ignore it the same way.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text); }
		public static void Label(Rect position, Texture image) { Record("Image", position, image == null ? "" : image.name); }
		public static void Box(Rect position, string text) { Record("Box", position, text); }
		public static bool Button(Rect position, string text) { return Clicked(Record("Button", position, text)); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, text); }
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
		{
			Rect screen = Record("TextField", position, text);
			if (Clicked(screen)) { focus = screen; clickFocused = true; }
			if (typed != null && focus.Equals(screen))
			{
				text = typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
				typed = null;
				changed = true;
				drawn[drawn.Count - 1].text = text;
			}
			return text;
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			scrolls.Push((origin, clip, layoutY));
			Rect screen = Record("ScrollView", position, "");
			clip = screen;
			origin = new Vector2(screen.x - scrollPosition.x, screen.y - scrollPosition.y);
			layoutY = 0;
			// The scroll position comes back unchanged and viewRect is ignored, so nothing ever
			// scrolls in this stub; Unity updates the position from dragging and the mouse wheel.
			return scrollPosition;
		}
		public static void EndScrollView() { (origin, clip, layoutY) = scrolls.Pop(); }
	}

	public static class GUILayout
	{
		const float Spacing = 4;

		static Rect Next(string text, GUILayoutOption[] options)
		{
			// The size is a fixed guess of 9 pixels per character plus 8, by 22 high, unlike
			// Unity, which measures the text with the style.
			float width = text.Length * 9 + 8, height = 22;
			foreach (GUILayoutOption o in options)
				if (o.isWidth) width = o.value; else height = o.value;
			var rect = new Rect(Spacing, GUI.layoutY + Spacing, width, height);
			GUI.layoutY += height + Spacing;
			return rect;
		}

		public static GUILayoutOption Width(float width) { return new GUILayoutOption { isWidth = true, value = width }; }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption { value = height }; }
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Label(Next(text, options), text); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { Label(text, options); }
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Button(Next(text, options), text); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return Button(text, options); }
	}
}
