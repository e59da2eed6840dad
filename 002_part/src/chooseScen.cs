/*
 * Two-step scene picker drawn with immediate-mode GUI: the first step offers two terrains, the
 * second two cars, and the chosen pair maps to level 4, 5, 6 or 7. A click loads the level at once
 * if it is fully streamed. Otherwise it sets a playClicked flag that Update polls every frame,
 * showing the percentage still to stream in guiTex and loading the level once it is complete. Each
 * click leaves exactly one playClicked flag set.
 */
using System;

[Serializable]
public class chooseScen : UnityEngine.MonoBehaviour
{
	private UnityEngine.GUIStyle currentStyle;

	public UnityEngine.GUIText guiTex;

	public float percentageLoaded;

	public UnityEngine.TextMesh text2;

	public UnityEngine.Rect texRect;

	public UnityEngine.Texture nTex;

	public UnityEngine.Texture dTex;

	/// <summary>
	/// True while the terrain buttons are shown; either terrain choice clears it, and nothing here
	/// sets it again.
	/// </summary>
	private bool initLoad;

	/// <summary>
	/// Holds the chosen terrain: 1 for Hilly Terrain (levels 4 and 5), 2 for Inside City (levels 6
	/// and 7), and 0 until a choice is made.
	/// </summary>
	private int option;

	private bool playClicked4;

	private bool playClicked5;

	private bool playClicked6;

	private bool playClicked7;

	private bool loadNow4;

	private bool loadNow5;

	private bool loadNow6;

	private bool loadNow7;

	public gamecontroller script;

	public int per;

	public chooseScen()
	{
		// Screen.width * 7 / 10 uses integer division, so a width of 1366 gives 956; the height
		// term uses float, so a height of 768 gives 192.
		texRect = new UnityEngine.Rect(UnityEngine.Screen.width * 7 / 10, UnityEngine.Screen.height * 2.5f / 10, UnityEngine.Screen.width * 2 / 10, UnityEngine.Screen.height * 1 / 10);
		initLoad = true;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// Polled each frame after a click on a level that was not yet fully streamed; a progress
		// of 1 means the whole level is available.
		if (playClicked4)
		{
			if (UnityEngine.Application.GetStreamProgressForLevel(4) == 1)
			{
				loadNow4 = true;
				guiTex.text = string.Empty;
			}
			else
			{
				// A progress of 0.374 gives 37.4, which rounds to 37 and is shown as "63 %
				// remaining".
				percentageLoaded = UnityEngine.Application.GetStreamProgressForLevel(4) * 100;
				per = UnityEngine.Mathf.RoundToInt(percentageLoaded);
				guiTex.text = (100 - per).ToString() + " % remaining";
			}
		}
		// Loads in the same frame that the poll above finds the level complete.
		if (loadNow4) UnityEngine.Application.LoadLevel(4);
		if (playClicked5)
		{
			if (UnityEngine.Application.GetStreamProgressForLevel(5) == 1)
			{
				loadNow5 = true;
				guiTex.text = string.Empty;
			}
			else
			{
				percentageLoaded = UnityEngine.Application.GetStreamProgressForLevel(5) * 100;
				per = UnityEngine.Mathf.RoundToInt(percentageLoaded);
				guiTex.text = (100 - per).ToString() + " % remaining";
			}
		}
		if (loadNow5) UnityEngine.Application.LoadLevel(5);
		if (playClicked6)
		{
			if (UnityEngine.Application.GetStreamProgressForLevel(6) == 1)
			{
				loadNow6 = true;
				guiTex.text = string.Empty;
			}
			else
			{
				percentageLoaded = UnityEngine.Application.GetStreamProgressForLevel(6) * 100;
				per = UnityEngine.Mathf.RoundToInt(percentageLoaded);
				guiTex.text = (100 - per).ToString() + " % remaining";
			}
		}
		if (loadNow6) UnityEngine.Application.LoadLevel(6);
		if (playClicked7)
		{
			if (UnityEngine.Application.GetStreamProgressForLevel(7) == 1)
			{
				loadNow7 = true;
				guiTex.text = string.Empty;
			}
			else
			{
				percentageLoaded = UnityEngine.Application.GetStreamProgressForLevel(7) * 100;
				per = UnityEngine.Mathf.RoundToInt(percentageLoaded);
				guiTex.text = (100 - per).ToString() + " % remaining";
			}
		}
		if (loadNow7) UnityEngine.Application.LoadLevel(7);
	}

	public virtual void OnGUI()
	{
		// The terrain buttons sit at 25% and 40% of screen height, and the car buttons that
		// replace them reuse the same two rectangles.
		if (initLoad)
		{
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 7 / 10, UnityEngine.Screen.height * 2.5f / 10, UnityEngine.Screen.width * 2 / 10, UnityEngine.Screen.height * 1 / 10), "Hilly Terrain"))
			{
				initLoad = false;
				option = 1;
				text2.text = "Difficulty";
			}
		}
		// Checked after the first block in the same pass, so clicking Hilly Terrain shows its car
		// buttons in that same OnGUI call.
		if (!initLoad && option == 1)
		{
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 7 / 10, UnityEngine.Screen.height * 2.5f / 10, UnityEngine.Screen.width * 2 / 10, UnityEngine.Screen.height * 1 / 10), "Contessa"))
			{
				// Clearing the other playClicked flags makes Update poll only the latest choice.
				playClicked4 = true;
				playClicked7 = false;
				playClicked6 = false;
				playClicked5 = false;
				// If level 4 is already fully streamed, it loads right away and the other loadNow
				// flags are cleared; otherwise Update takes over.
				if (UnityEngine.Application.GetStreamProgressForLevel(4) == 1)
				{
					loadNow4 = true;
					loadNow6 = false;
					loadNow5 = false;
					loadNow7 = false;
					guiTex.text = string.Empty;
				}
				if (loadNow4) UnityEngine.Application.LoadLevel(4);
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 7 / 10, UnityEngine.Screen.height * 4 / 10, UnityEngine.Screen.width * 2 / 10, UnityEngine.Screen.height * 1 / 10), "Rocket"))
			{
				playClicked5 = true;
				playClicked7 = false;
				playClicked6 = false;
				playClicked4 = false;
				if (UnityEngine.Application.GetStreamProgressForLevel(5) == 1)
				{
					loadNow5 = true;
					loadNow6 = false;
					loadNow4 = false;
					loadNow7 = false;
					guiTex.text = string.Empty;
				}
				if (loadNow5) UnityEngine.Application.LoadLevel(5);
			}
		}
		if (!initLoad && option == 2)
		{
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 7 / 10, UnityEngine.Screen.height * 2.5f / 10, UnityEngine.Screen.width * 2 / 10, UnityEngine.Screen.height * 1 / 10), "Contessa"))
			{
				playClicked6 = true;
				playClicked7 = false;
				playClicked4 = false;
				playClicked5 = false;
				if (UnityEngine.Application.GetStreamProgressForLevel(6) == 1)
				{
					loadNow6 = true;
					loadNow4 = false;
					loadNow5 = false;
					loadNow7 = false;
					guiTex.text = string.Empty;
				}
				if (loadNow6) UnityEngine.Application.LoadLevel(6);
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 7 / 10, UnityEngine.Screen.height * 4 / 10, UnityEngine.Screen.width * 2 / 10, UnityEngine.Screen.height * 1 / 10), "Rocket"))
			{
				playClicked7 = true;
				playClicked6 = false;
				playClicked4 = false;
				playClicked5 = false;
				if (UnityEngine.Application.GetStreamProgressForLevel(7) == 1)
				{
					loadNow7 = true;
					loadNow4 = false;
					loadNow5 = false;
					loadNow6 = false;
					guiTex.text = string.Empty;
				}
				if (loadNow7) UnityEngine.Application.LoadLevel(7);
			}
		}
		// Drawn after the option blocks, so a pass in which Hilly Terrain is clicked skips Inside
		// City, while clicking Inside City shows its car buttons on the next pass.
		if (initLoad)
		{
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 7 / 10, UnityEngine.Screen.height * 4 / 10, UnityEngine.Screen.width * 2 / 10, UnityEngine.Screen.height * 1 / 10), "Inside City"))
			{
				initLoad = false;
				option = 2;
				text2.text = "Difficulty";
			}
		}
	}

	public virtual void InitStyles()
	{
		// Built once and then cached in currentStyle: a copy of the skin's box style whose
		// background is a 2x2 texture of one translucent color.
		if (currentStyle == null)
		{
			currentStyle = new UnityEngine.GUIStyle(UnityEngine.GUI.skin.box);
			currentStyle.normal.background = MakeTex(2, 2, new UnityEngine.Color(0.25f, 1f, 0.75f, 0.5f));
		}
	}

	public virtual UnityEngine.Texture2D MakeTex(int width, int height, UnityEngine.Color col)
	{
		// Holds one entry per pixel (a 2x2 texture gives 4 entries), each set to col before
		// SetPixels; Apply then uploads them to the texture.
		UnityEngine.Color[] a = new UnityEngine.Color[width * height];
		int i = 0;
		while (i < a.Length)
		{
			a[i] = col;
			i++;
		}
		UnityEngine.Texture2D tex = new UnityEngine.Texture2D(width, height);
		tex.SetPixels(a);
		tex.Apply();
		return tex;
	}

	public virtual void Main()
	{
	}
}
