// Stand-in for the Unity 4 engine (not Unity): time, input, screen, levels, saved preferences, logging
// and coroutines, as the game's scripts call them. Values that come from outside are set through Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum KeyCode { None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Space, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }
	public enum LightType { Spot, Directional, Point, Area }
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }
	public enum ThreadPriority { Low, BelowNormal, Normal, High }

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)Host.time; } }
		public static float timeSinceLevelLoad { get { return (float)Host.levelTime; } }
		public static float timeScale = 1;
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static bool GetKey(string name) { return Host.Keys.Contains(name.ToLowerInvariant()); }
		public static bool GetKey(KeyCode key) { return GetKey(key.ToString()); }
		public static float GetAxis(string axisName) { float v; return Host.Axes.TryGetValue(axisName, out v) ? v : 0; }
		public static bool anyKey { get { return Host.Keys.Count > 0; } }
		/// <summary>
		/// Only one touch exists here, so touchCount is 0 or 1; Unity reports every finger on the
		/// screen.
		/// </summary>
		public static int touchCount { get { return Host.touch.HasValue ? 1 : 0; } }
		// Began on the touch's first frame, Stationary after it.
		public static Touch GetTouch(int index)
		{
			// The index is ignored, so any index gives the one held touch, where Unity throws for
			// any index not below touchCount.
			if (!Host.touch.HasValue) throw new ArgumentException("Index out of bounds.");
			return new Touch { position = Host.touch.Value, phase = Host.FrameCount == Host.touchFrame ? TouchPhase.Began : TouchPhase.Stationary };
		}
		public static Vector3 acceleration { get { return Host.Tilt; } }
	}

	public static class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static ThreadPriority backgroundLoadingPriority = ThreadPriority.BelowNormal;
		/// <summary>
		/// Always LinuxPlayer here, whatever the machine; Unity gives the platform that is actually
		/// running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		// The level loads at the end of the frame.
		public static void LoadLevel(int index) { Host.pendingLevel = index; }

		// 1 once the level is streamed; the host sets other values.
		public static float GetStreamProgressForLevel(int levelIndex)
		{
			float p;
			return Host.StreamProgress.TryGetValue(levelIndex, out p) ? p : 1;
		}

		public static void Quit() { Host.OnQuit(); }

		// Nothing is drawn, so the picture is blank: a black PNG of the screen's size.
		public static void CaptureScreenshot(string filename)
		{
			string dir = Path.GetDirectoryName(filename);
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			int w = Screen.width, h = Screen.height;
			var raw = new MemoryStream();
			using (var z = new ZLibStream(raw, CompressionLevel.Fastest, true))
			{
				byte[] row = new byte[1 + w * 3];
				for (int y = 0; y < h; y++) z.Write(row, 0, row.Length);
			}
			using (var f = File.Create(filename))
			{
				f.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
				Chunk(f, "IHDR", new byte[] { (byte)(w >> 24), (byte)(w >> 16), (byte)(w >> 8), (byte)w, (byte)(h >> 24), (byte)(h >> 16), (byte)(h >> 8), (byte)h, 8, 2, 0, 0, 0 });
				Chunk(f, "IDAT", raw.ToArray());
				Chunk(f, "IEND", new byte[0]);
			}
		}

		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] body = new byte[4 + data.Length];
			for (int i = 0; i < 4; i++) body[i] = (byte)type[i];
			Array.Copy(data, 0, body, 4, data.Length);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			crc ^= 0xFFFFFFFF;
			Big(s, (uint)data.Length);
			s.Write(body, 0, body.Length);
			Big(s, crc);
		}

		static void Big(Stream s, uint v) { s.Write(new byte[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }, 0, 4); }
	}

	// Kept in a small text file (Host.PrefsFile), so a saved value outlives the run.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, int>();
				if (File.Exists(Host.PrefsFile))
					foreach (string line in File.ReadAllLines(Host.PrefsFile))
					{
						int eq = line.LastIndexOf('=');
						if (eq > 0) values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1), CultureInfo.InvariantCulture);
					}
				return values;
			}
		}

		internal static void Forget() { values = null; }

		public static int GetInt(string key, int defaultValue = 0) { int v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
		/// <summary>
		/// The value stays in memory until Save here; Unity also writes preferences to disk when
		/// the application quits.
		/// </summary>
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void Save()
		{
			var lines = new List<string>();
			foreach (var kv in Values) lines.Add(kv.Key + "=" + kv.Value.ToString(CultureInfo.InvariantCulture));
			File.WriteAllLines(Host.PrefsFile, lines);
		}
	}

	public static class RenderSettings
	{
		public static Color ambientLight;
		public static Material skybox;
	}

	public static class Debug
	{
		public static void Log(object message) { Host.OnLog("log: " + message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogError(object message) { Host.OnLog("error: " + message); }
		/// <summary>
		/// These draw nothing here; in Unity they draw lines in the editor.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// A running coroutine: resumes next frame after "yield return null", after the given game time
	// after a WaitForSeconds; it stops when its script's object is destroyed.
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal bool done;
		double resumeAt = -1;
		int resumeFrame;
		Coroutine waitFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

		internal bool Ready()
		{
			// Only a destroyed owner stops a coroutine here; in Unity, deactivating the owner's
			// GameObject stops it too.
			if (done || !owner) { done = true; return false; }
			if (waitFor != null) return waitFor.done;
			if (resumeAt >= 0) return Host.time >= resumeAt - 1E-6;
			return Host.FrameCount >= resumeFrame;
		}

		// Runs to the next yield; false once the routine has ended.
		internal bool Step()
		{
			if (!owner || !routine.MoveNext()) { done = true; return false; }
			object y = routine.Current;
			waitFor = y as Coroutine;
			resumeAt = y is WaitForSeconds ? Host.time + ((WaitForSeconds)y).seconds : -1;
			resumeFrame = Host.FrameCount + 1;
			return true;
		}
	}
}
