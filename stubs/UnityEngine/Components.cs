// Stand-in for the Unity 4 engine (not Unity): texts, textures, lights, sound, cameras, renderers and
// immediate-mode GUI buttons. Nothing is drawn or heard; values are kept, plays and clicks are counted.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public sealed class Texture2D : Texture
	{
		public readonly int width, height;
		Color[] pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
		public void Apply() { }
	}

	public sealed class Material : Object
	{
		public Color color = Color.white;
	}

	public sealed class AudioClip : Object { }

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		// Not Unity's: how many times anything was played, and the last clip, for the host to read.
		public int timesPlayed;
		public AudioClip lastPlayed;
		bool played;
		public void Play() { timesPlayed++; lastPlayed = clip; played = true; }
		// Clips have no length here: a looping clip plays on once started, any other has ended.
		public bool isPlaying { get { return played && loop; } }
		public void PlayOneShot(AudioClip c) { timesPlayed++; lastPlayed = c; }
	}

	public sealed class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public Color color = Color.white;
		public Material material = new Material();
	}

	public sealed class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
	}

	public sealed class TextMesh : Component
	{
		public string text = "";
	}

	public sealed class Light : Behaviour
	{
		public Color color = Color.white;
		public LightType type = LightType.Point;
		public float range = 10, intensity = 1;
	}

	public sealed class Camera : Behaviour
	{
		// The enabled camera tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.Scene)
					if (go.tag == "MainCamera" && go.activeInHierarchy)
					{
						Camera c = go.GetComponent<Camera>();
						if (c != null && c.enabled) return c;
					}
				return null;
			}
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public sealed class MeshRenderer : Renderer { }

	public sealed class GUIStyleState
	{
		public Texture2D background;
	}

	public sealed class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { normal.background = other.normal.background; }
	}

	public sealed class GUISkin
	{
		public GUIStyle box = new GUIStyle();
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();

		// True for a click that the host placed inside it this frame; the first button to take a
		// click uses it up.
		public static bool Button(Rect position, string text) { return Host.TakeClick(position); }
	}

	public sealed class GUILayoutOption { }

	// Buttons are laid out top-down from the top-left corner of each script's OnGUI, each
	// GUILayout.ButtonWidth by GUILayout.ButtonHeight.
	public static class GUILayout
	{
		public const float ButtonWidth = 100, ButtonHeight = 30;
		internal static float next;

		public static bool Button(Texture image, params GUILayoutOption[] options)
		{
			Rect r = new Rect(0, next, ButtonWidth, ButtonHeight);
			next += ButtonHeight;
			return Host.TakeClick(r);
		}

		public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption(); }
	}
}
