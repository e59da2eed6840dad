// Stand-in for the Unity 4 engine (not Unity): the host interface, which is not Unity's. The scene
// player and the tests use it to run frames, give input and physics events, and hear of logs, level
// loads and a quit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float FixedStep = 0.02f;

		internal static readonly List<GameObject> Scene = new List<GameObject>();
		internal static readonly List<MonoBehaviour> Pending = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
		internal static double time, levelTime, fixedTime;
		internal static int pendingLevel = -1;
		internal static Vector2? touch;
		internal static int touchFrame;
		static Vector2? click;
		static readonly List<(GameObject a, GameObject b, GameObject[] parts)> held = new List<(GameObject, GameObject, GameObject[])>();

		public static readonly HashSet<string> Keys = new HashSet<string>();
		public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
		public static readonly Dictionary<int, float> StreamProgress = new Dictionary<int, float>();
		public static Vector3 Tilt;
		public static string PrefsFile = Path.Combine(Path.GetTempPath(), "standin-playerprefs.txt");
		public static int FrameCount { get; private set; }

		public static event Action<string> Logged;
		public static event Action<int> LevelLoaded;
		public static event Action Quitted;

		static Host() { Reset(); }

		// A new, empty scene: time, input, settings and listeners back to their start.
		public static void Reset()
		{
			Scene.Clear();
			Pending.Clear();
			Coroutines.Clear();
			held.Clear();
			Keys.Clear();
			Axes.Clear();
			StreamProgress.Clear();
			Tilt = Vector3.zero;
			touch = null;
			click = null;
			time = levelTime = fixedTime = 0;
			FrameCount = 0;
			pendingLevel = -1;
			Time.timeScale = 1;
			Time.deltaTime = 0;
			Application.loadedLevel = 0;
			SetScreen(1000, 600);
			Seed(0);
			PlayerPrefs.Forget();
			Logged = null;
			LevelLoaded = null;
			Quitted = null;
		}

		public static IEnumerable<GameObject> Objects { get { return Scene.ToArray(); } }
		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
		public static void Seed(int seed) { Random.rng = new System.Random(seed); }
		public static void Touch(float x, float y) { if (!touch.HasValue) touchFrame = FrameCount + 1; touch = new Vector2(x, y); }
		public static void Untouch() { touch = null; }
		// A mouse click, seen by the next OnGUI pass.
		public static void Click(float x, float y) { click = new Vector2(x, y); }

		internal static bool TakeClick(Rect r)
		{
			if (!click.HasValue || !r.Contains(click.Value)) return false;
			click = null;
			return true;
		}

		internal static void OnLog(string line) { if (Logged != null) Logged(line); }
		internal static void OnQuit() { if (Quitted != null) Quitted(); }

		// A game or engine class by its name.
		public static Type FindType(string name)
		{
			foreach (string full in new[] { name, "UnityEngine." + name })
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type t = a.GetType(full);
					if (t != null) return t;
				}
			return null;
		}

		/// <summary>
		/// An object with no collider gets a BoxCollider added, so trigger and collision messages
		/// always reach it; Unity sends none to an object without a collider.
		/// </summary>
		static Collider ColliderOf(GameObject go) { return go.GetComponent<Collider>() ?? go.AddComponent<BoxCollider>(); }

		// OnTriggerEnter on both, each with the other's collider.
		public static void Trigger(GameObject a, GameObject b) { SendTrigger(a, b, "OnTriggerEnter"); }
		public static void Untrigger(GameObject a, GameObject b) { SendTrigger(a, b, "OnTriggerExit"); }

		static void SendTrigger(GameObject a, GameObject b, string message)
		{
			Collider ca = ColliderOf(a), cb = ColliderOf(b);
			// Both objects get the message whatever their rigidbodies; Unity raises trigger events
			// only when at least one of the pair has a Rigidbody.
			a.SendMessage(message, cb, false);
			b.SendMessage(message, ca, false);
		}

		// A held collision: OnCollisionEnter now, OnCollisionStay every physics step until released.
		// parts name a's own pieces (a car's wheels) whose colliders touch b.
		public static void Collide(GameObject a, GameObject b, params GameObject[] parts)
		{
			held.Add((a, b, parts));
			Send(a, b, parts, "OnCollisionEnter");
		}

		public static void Uncollide(GameObject a, GameObject b)
		{
			foreach (var h in held.ToArray())
				if (h.a == a && h.b == b)
				{
					held.Remove(h);
					Send(a, b, h.parts, "OnCollisionExit");
				}
		}

		static void Send(GameObject a, GameObject b, GameObject[] parts, string message)
		{
			if (!a || !b) return;
			Collider cb = ColliderOf(b);
			var toA = new List<ContactPoint>();
			var toB = new List<ContactPoint>();
			foreach (GameObject p in parts.Length > 0 ? parts : new[] { a })
			{
				Collider cp = ColliderOf(p);
				Vector3 at = p.transform.position;
				toA.Add(new ContactPoint { thisCollider = cp, otherCollider = cb, point = at });
				toB.Add(new ContactPoint { thisCollider = cb, otherCollider = cp, point = at });
			}
			a.SendMessage(message, new Collision { gameObject = b, collider = cb, rigidbody = b.GetComponent<Rigidbody>(), transform = b.transform, contacts = toA.ToArray() }, false);
			b.SendMessage(message, new Collision { gameObject = a, collider = ColliderOf(a), rigidbody = a.GetComponent<Rigidbody>(), transform = a.transform, contacts = toB.ToArray() }, false);
		}

		static bool Held(GameObject go)
		{
			foreach (var h in held) if (h.a == go || h.b == go) return true;
			return false;
		}

		public static void Run(int frames) { for (int i = 0; i < frames; i++) Frame(); }
		public static void RunSeconds(float seconds) { Run((int)Math.Round(seconds / FixedStep)); }

		// One frame: pending Awake/Start, physics steps as game time passes, Update, coroutines,
		// LateUpdate, OnGUI, then a pending level load.
		public static void Frame()
		{
			FrameCount++;
			StartPending();
			float dt = FixedStep * Time.timeScale;
			fixedTime += dt;
			// Each frame advances game time by exactly one FixedStep times timeScale, so at scale
			// 1 there is one physics step a frame; in Unity, frame time follows the real clock.
			while (fixedTime >= FixedStep - 1E-6)
			{
				fixedTime -= FixedStep;
				Time.deltaTime = FixedStep;
				Call("FixedUpdate");
				foreach (GameObject go in Scene.ToArray())
				{
					Rigidbody rb = go.GetComponent<Rigidbody>();
					if (rb != null && go.activeInHierarchy) rb.Step(FixedStep, Held(go));
				}
				foreach (var h in held.ToArray()) Send(h.a, h.b, h.parts, "OnCollisionStay");
			}
			time += dt;
			levelTime += dt;
			Time.deltaTime = dt;
			Call("Update");
			foreach (Coroutine co in Coroutines.ToArray())
				if (co.Ready()) Guard(co.owner, () => { if (!co.Step()) Coroutines.Remove(co); });
			Coroutines.RemoveAll(c => c.done);
			Call("LateUpdate");
			Call("OnGUI");
			click = null;
			if (pendingLevel >= 0) LoadPendingLevel();
		}

		static void StartPending()
		{
			MonoBehaviour[] list = Pending.ToArray();
			foreach (MonoBehaviour mb in list)
				if (!mb.awoken && mb && mb.gameObject.activeInHierarchy)
				{
					mb.awoken = true;
					Guard(mb, () => mb.Message("Awake"));
					if (mb.enabled) Guard(mb, () => mb.Message("OnEnable"));
				}
			foreach (MonoBehaviour mb in list)
			{
				if (!mb) { Pending.Remove(mb); continue; }
				if (!mb.awoken || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
				mb.started = true;
				Pending.Remove(mb);
				Guard(mb, () => mb.Message("Start"));
			}
		}

		static void Call(string message)
		{
			foreach (GameObject go in Scene.ToArray())
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || !mb.started || !mb.enabled || !mb || !go.activeInHierarchy) continue;
					// OnGUI runs once a frame here, and the button layout restarts at the top for
					// each script; Unity calls OnGUI several times a frame, for layout, repaint
					// and each input event.
					if (message == "OnGUI") GUILayout.next = 0;
					Guard(mb, () => mb.Message(message));
				}
		}

		// An exception in one script is logged and the frame goes on, as in Unity.
		static void Guard(MonoBehaviour mb, Action action)
		{
			try { action(); }
			catch (Exception e)
			{
				Exception inner = e is TargetInvocationException ? e.InnerException : e;
				string at = (inner.StackTrace ?? "").Trim().Split('\n')[0];
				Debug.LogError(inner.GetType().Name + ": " + inner.Message + " " + at);
			}
		}

		// Every object not kept by DontDestroyOnLoad goes; the level's clock restarts.
		static void LoadPendingLevel()
		{
			int level = pendingLevel;
			pendingLevel = -1;
			foreach (GameObject go in Scene.ToArray())
				if (go.transform.parent == null && !go.keep) go.DestroyNow();
			Application.loadedLevel = level;
			levelTime = 0;
			if (LevelLoaded != null) LevelLoaded(level);
		}
	}
}
