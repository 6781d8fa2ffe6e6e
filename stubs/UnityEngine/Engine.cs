// Stand-in for the Unity engine's own part: scenes and prefabs registered by name and built as
// Unity deserialises them, the frame loop, coroutines, Invoke, messages, trigger checks, input,
// the recorded GUI, deferred Destroy and level loading. The host (or a test) registers the scenes,
// feeds input and runs frames through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<(Type, string, int), (MethodInfo, bool)> methods = new Dictionary<(Type, string, int), (MethodInfo, bool)>();
		static List<GameObject> scene = new List<GameObject>();
		static readonly Stack<List<Component>> builds = new Stack<List<Component>>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<(MonoBehaviour owner, string name, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		static List<Object> toDestroy = new List<Object>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static (Vector2 position, float time, int taps) lastTap;
		internal static string pendingLevel;
		public static bool quitRequested;
		/// <summary>The controls that the last frame drew.</summary>
		public static IReadOnlyList<DrawnControl> Drawn { get { return GUI.drawn; } }
		/// <summary>Where Debug.Log, sounds and logged exceptions go (standard error).</summary>
		public static TextWriter log = Console.Error;
		/// <summary>Exceptions thrown by script callbacks, as logged.</summary>
		public static readonly List<string> Exceptions = new List<string>();

		internal static void Log(string line) { log.WriteLine(line); }

		/// <summary>Clears the scene, time, input and the Photon stand-in's state; registrations stay.</summary>
		public static void Reset()
		{
			foreach (GameObject go in scene) go.destroyed = true;
			scene = new List<GameObject>();
			coroutines = new List<Coroutine>();
			invokes = new List<(MonoBehaviour, string, float)>();
			toDestroy = new List<Object>();
			touching = new HashSet<(Collider, Collider)>();
			Physics.ignored.Clear();
			Exceptions.Clear();
			Time.frameCount = 0;
			Random.source = new System.Random(1);
			Input.current = new Touch[0];
			lastTap = (Vector2.zero, -1, 0);
			GUI.drawn = new List<DrawnControl>();
			GUI.focus = null;
			pendingLevel = null;
			quitRequested = false;
			PhotonNetwork.Reset();
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static void RegisterPrefab(string name, Func<GameObject> build) { prefabs[name] = build; }

		/// <summary>An object outside the scene that stands for a prefab or asset reference.</summary>
		public static Transform Asset(string name)
		{
			var go = new GameObject(name) { asset = true };
			scene.Remove(go);
			return go.transform;
		}

		internal static void Register(GameObject go) { scene.Add(go); }
		internal static IEnumerable<GameObject> SceneObjects() { return scene.Where(go => !go.destroyed).ToArray(); }
		/// <summary>The scene's components of a type, in creation order.</summary>
		internal static IEnumerable<T> Components<T>() where T : Component
		{
			foreach (GameObject go in SceneObjects())
				foreach (Component c in go.components.ToArray())
					if (c is T t) yield return t;
		}
		internal static IEnumerable<Collider> Colliders() { return Components<Collider>().Where(c => c.enabled && c.gameObject.activeInHierarchy); }
		static IEnumerable<MonoBehaviour> Behaviours() { return Components<MonoBehaviour>(); }
		static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.awoken && mb.gameObject.activeInHierarchy; }

		internal static void Added(Component c)
		{
			if (builds.Count > 0) builds.Peek().Add(c);
			else if (c is MonoBehaviour mb) { mb.built = true; TryAwake(mb); }
		}

		static void Build(Action builder, Action<List<Component>> beforeAwake)
		{
			var built = new List<Component>();
			builds.Push(built);
			try { builder(); }
			finally { builds.Pop(); }
			foreach (Component c in built) FillFields(c);
			beforeAwake?.Invoke(built);
			foreach (Component c in built) if (c is MonoBehaviour mb) mb.built = true;
			foreach (Component c in built) if (c is MonoBehaviour mb) TryAwake(mb);
		}

		/// <summary>Builds a registered prefab at a place; beforeAwake sees its components first.</summary>
		public static GameObject Instantiate(string prefab, Vector3 position, Quaternion rotation, Action<List<Component>> beforeAwake)
		{
			if (!prefabs.TryGetValue(prefab, out var make)) throw new ArgumentException("No prefab named " + prefab);
			GameObject root = null;
			Build(() => { root = make(); root.transform.position = position; root.transform.rotation = rotation; }, beforeAwake);
			return root;
		}

		/// <summary>As Unity's serialiser does: public fields still null get an empty array, an empty
		/// string or a new instance of a [Serializable] class.</summary>
		static void FillFields(Component c)
		{
			if (!(c is MonoBehaviour)) return;
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (f.GetValue(c) != null || f.IsInitOnly) continue;
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(c, "");
				else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(System.Type.EmptyTypes) != null)
					f.SetValue(c, Activator.CreateInstance(t));
			}
		}

		static void TryAwake(MonoBehaviour mb)
		{
			if (mb.awoken || !mb.built || mb.destroyed || !mb.gameObject.activeInHierarchy) return;
			mb.awoken = true;
			Call(mb, "Awake", new object[0], true);
		}

		internal static void ActiveChanged(GameObject go, bool active)
		{
			var hierarchy = new List<MonoBehaviour>();
			Collect(go.transform, hierarchy);
			if (active) foreach (MonoBehaviour mb in hierarchy) TryAwake(mb);
			else coroutines.RemoveAll(c => hierarchy.Contains(c.owner));
		}
		static void Collect(Transform t, List<MonoBehaviour> into)
		{
			foreach (Component c in t.gameObject.components) if (c is MonoBehaviour mb) into.Add(mb);
			foreach (Transform child in t.children) Collect(child, into);
		}

		/// <summary>Calls a script method by name (with the arguments, or with none if it takes none);
		/// an exception is logged and the loop goes on.</summary>
		internal static object Call(MonoBehaviour mb, string name, object[] args, bool startIfRoutine)
		{
			var key = (mb.GetType(), name, args.Length);
			if (!methods.TryGetValue(key, out var chosen))
			{
				MethodInfo[] found = mb.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Where(m => m.Name == name).ToArray();
				MethodInfo method = found.FirstOrDefault(m => m.GetParameters().Length == args.Length) ?? found.FirstOrDefault(m => m.GetParameters().Length == 0);
				methods[key] = chosen = (method, method != null && method.GetParameters().Length == 0);
			}
			if (chosen.Item1 == null) return null;
			try
			{
				object result = chosen.Item1.Invoke(mb, chosen.Item2 ? new object[0] : args);
				if (startIfRoutine && result is IEnumerator routine) return StartCoroutine(mb, routine, name);
				return result;
			}
			catch (TargetInvocationException e) { Report(e.InnerException); return null; }
		}
		static void Report(Exception e)
		{
			Exceptions.Add(e.GetType().Name + ": " + e.Message);
			Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		/// <summary>Sends a message to every active behaviour that has the method.</summary>
		public static void Broadcast(string name, params object[] args)
		{
			foreach (MonoBehaviour mb in Behaviours().ToArray())
				if (Live(mb)) Call(mb, name, args, true);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var c = new Coroutine { owner = owner, routine = routine, name = name };
			if (Step(c)) coroutines.Add(c);
			return c;
		}
		/// <summary>Runs a coroutine to its next yield; false once it has ended.</summary>
		static bool Step(Coroutine c)
		{
			try
			{
				if (c.stopped || !c.routine.MoveNext() || c.stopped) return false;
			}
			catch (Exception e) { Report(e); return false; }
			// Only WaitForSeconds and WWW hold a coroutine for longer. Any other yielded value
			// resumes it on the next frame, including a Coroutine returned by StartCoroutine.
			// Unity instead waits for a yielded nested coroutine to finish.
			object y = c.routine.Current;
			c.www = y as WWW;
			c.resumeFrame = Time.frameCount + 1;
			// The wait is counted in Time.time, which ignores Time.timeScale in this stub. In
			// Unity, WaitForSeconds runs on scaled time, so a time scale of zero would hold the
			// coroutine.
			c.resumeTime = y is WaitForSeconds w ? Time.time + w.seconds : 0;
			return true;
		}
		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine c in coroutines) if (c.owner == owner && c.name == name) c.stopped = true;
		}
		internal static void Invoke(MonoBehaviour owner, string name, float time) { invokes.Add((owner, name, Time.time + time)); }
		internal static bool IsInvoking(MonoBehaviour owner, string name) { return invokes.Any(i => i.owner == owner && i.name == name); }

		internal static void Destroy(Object o) { if (o != null) toDestroy.Add(o); }
		static void DestroyNow(Object o)
		{
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
				go.transform.parent?.children.Remove(go.transform);
			}
			else if (o is Component c)
			{
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			coroutines.RemoveAll(c => c.owner.destroyed);
			invokes.RemoveAll(i => i.owner.destroyed);
		}

		/// <summary>Runs one frame of 1/30 s in Unity's order.</summary>
		public static void Frame()
		{
			Time.frameCount++;
			PhotonNetwork.Dispatch();
			foreach (MonoBehaviour mb in Behaviours())
				if (Live(mb) && mb.enabled && !mb.started) { mb.started = true; Call(mb, "Start", new object[0], true); }
			CallStarted("Update");
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.stopped || c.owner.destroyed || Time.frameCount < c.resumeFrame) continue;
				if (Time.time + 1e-4f < c.resumeTime) continue;
				c.www?.Wait();
				if (!Step(c)) coroutines.Remove(c);
			}
			coroutines.RemoveAll(c => c.stopped);
			foreach (var i in invokes.Where(i => i.time <= Time.time + 1e-4f).ToArray())
			{
				invokes.Remove(i);
				if (!i.owner.destroyed) Call(i.owner, i.name, new object[0], true);
			}
			foreach (Behaviour b in Components<Behaviour>())
				if (b.enabled && b.gameObject.activeInHierarchy)
				{
					(b as Animation)?.Advance(Time.deltaTime);
					(b as NavMeshAgent)?.Advance(Time.deltaTime);
				}
			CallStarted("LateUpdate");
			CheckTriggers();
			GUI.BeginPass();
			foreach (MonoBehaviour mb in Behaviours())
				if (Live(mb) && mb.enabled) { GUI.BeginBehaviour(); Call(mb, "OnGUI", new object[0], false); }
			if (GUI.click != null && !GUI.clickFocused) GUI.focus = null;
			if (GUI.click != null && !GUI.clickUsed && Camera.main is Camera cam
				&& Physics.Raycast(cam.ScreenPointToRay(new Vector3(GUI.click.Value.x, Screen.height - GUI.click.Value.y, 0)), out RaycastHit hit, float.PositiveInfinity))
				hit.collider.gameObject.SendMessage("OnMouseDown");
			foreach (Object o in toDestroy.ToArray()) DestroyNow(o);
			toDestroy.Clear();
			GUI.click = null;
			GUI.typed = null;
			Input.keyDown = KeyCode.None;
			if (Input.current.Length > 0 && Input.current[0].phase == TouchPhase.Began) Input.current[0].phase = TouchPhase.Stationary;
			if (pendingLevel != null) LoadNow();
		}

		static void CallStarted(string method)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (Live(mb) && mb.enabled && mb.started) Call(mb, method, new object[0], false);
		}

		static void LoadNow()
		{
			string name = pendingLevel;
			pendingLevel = null;
			if (!scenes.TryGetValue(name, out Action build)) { Log("Level '" + name + "' is not registered"); return; }
			foreach (GameObject go in SceneObjects().ToArray())
				if (!go.transform.root.gameObject.keepOnLoad) DestroyNow(go);
			scene.RemoveAll(go => go.destroyed);
			Application.loadedLevelName = name;
			Build(build, null);
		}

		/// <summary>Loads a registered scene at once (the host's start).</summary>
		public static void LoadLevel(string name) { pendingLevel = name; LoadNow(); }

		static void CheckTriggers()
		{
			Collider[] all = Colliders().ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
				{
					Collider a = all[i], b = all[j];
					// A pair is checked as soon as either collider is a trigger, with no Rigidbody
					// needed. Unity sends trigger messages only when at least one of the two has a
					// Rigidbody.
					if ((!a.isTrigger && !b.isTrigger) || Physics.ignored.Contains((a, b))) continue;
					var key = a.id < b.id ? (a, b) : (b, a);
					if (!a.Overlaps(b)) { if (touching.Contains(key)) Trigger("OnTriggerExit", a, b); continue; }
					now.Add(key);
					if (!touching.Contains(key)) Trigger("OnTriggerEnter", a, b);
				}
			touching = now;
		}
		static void Trigger(string message, Collider a, Collider b)
		{
			foreach (var (self, other) in new[] { (a, b), (b, a) })
			{
				if (self.destroyed) continue;
				GameObject root = self.transform.root.gameObject;
				self.gameObject.SendMessage(message, other);
				if (root != self.gameObject) root.SendMessage(message, other);
			}
		}

		public static void Run(float seconds)
		{
			// Each frame here lasts a fixed 1/30 s of game time and runs as fast as the host calls
			// it, unlike Unity, whose deltaTime follows real time. For example, 1 s rounds to 30
			// frames, and 0.05 s rounds to 2.
			int frames = (int)Math.Round(seconds / Time.deltaTime);
			for (int i = 0; i < frames && !quitRequested; i++) Frame();
		}

		/// <summary>A mouse click at screen pixels from the top-left, in one frame.</summary>
		public static void Click(float x, float y) { GUI.click = new Vector2(x, y); Frame(); }
		/// <summary>Text typed into the focused field, in one frame.</summary>
		public static void Type(string text) { GUI.typed = text; Frame(); }
		public static void Key(KeyCode key) { Input.keyDown = key; Frame(); }

		/// <summary>One finger at screen pixels from the top-left: it begins, is held for the seconds,
		/// and ends on the next frame.</summary>
		public static void Touch(float x, float y, float seconds)
		{
			Hold(x, y);
			Run(Math.Max(Time.deltaTime, seconds));
			Release();
		}
		/// <summary>Puts a finger down: it begins on the next frame and stays until Release.</summary>
		public static void Hold(float x, float y)
		{
			var position = new Vector2(x, Screen.height - y);
			int taps = Time.time - lastTap.time < 0.3f && (position - lastTap.position).magnitude < 40 ? lastTap.taps + 1 : 1;
			Input.current = new[] { new Touch { position = position, phase = TouchPhase.Began, tapCount = taps } };
		}
		/// <summary>Lifts the finger: it ends in one frame.</summary>
		public static void Release()
		{
			if (Input.current.Length == 0) return;
			Input.current[0].phase = TouchPhase.Ended;
			Frame();
			lastTap = (Input.current[0].position, Time.time, Input.current[0].tapCount);
			Input.current = new Touch[0];
		}

		/// <summary>What the last frame drew: GUI controls, GUITextures, GUITexts and the cameras on.</summary>
		public static string Show()
		{
			var sb = new StringBuilder();
			foreach (DrawnControl d in GUI.drawn) sb.AppendLine(d.ToString());
			var cameras = new List<string>();
			foreach (Behaviour c in Components<Behaviour>().Where(b => b.enabled && b.gameObject.activeInHierarchy))
			{
				if (c is GUITexture t)
				{
					Rect r = t.pixelInset;
					sb.AppendLine(string.Format("GUITexture {0} [{1}] alpha {2:0.00} {3}", c.name, new Rect(r.x, Screen.height - r.y - r.height, r.width, r.height), t.color.a, t.texture == null ? "" : t.texture.name));
				}
				if (c is GUIText g) sb.AppendLine("GUIText " + c.name + " \"" + g.text + "\"");
				if (c is Camera) cameras.Add(c.name);
			}
			sb.AppendLine("Cameras on: " + string.Join(", ", cameras));
			return sb.ToString();
		}

		/// <summary>The scene's objects: name, tag, active, position, and where the main camera sees
		/// those with a collider.</summary>
		public static string Objects()
		{
			var sb = new StringBuilder();
			Camera cam = Camera.main;
			foreach (GameObject go in SceneObjects())
			{
				int depth = 0;
				for (Transform t = go.transform.parent; t != null; t = t.parent) depth++;
				sb.Append(new string(' ', depth * 2)).Append(go.name).Append(" [").Append(go.tag).Append("] ")
					.Append(go.activeInHierarchy ? "active " : "inactive ").Append(go.transform.position);
				if (cam != null && go.GetComponent<Collider>() != null)
				{
					Vector3 p = cam.WorldToScreenPoint(go.transform.position);
					if (p.z > 0 && new Rect(0, 0, Screen.width, Screen.height).Contains(p))
						sb.AppendFormat(" on screen at {0:0},{1:0}", p.x, Screen.height - p.y);
				}
				sb.AppendLine();
			}
			return sb.ToString();
		}
	}
}
