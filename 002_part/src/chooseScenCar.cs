/*
 * Scene picker that adds a car preview to the two-step menu. After a terrain button is clicked, it
 * shows one of three car objects at showPos, and Prev and Next swap which car is shown. Play maps
 * the terrain and car index to level 4, 5, 6 or 7. A click loads a fully streamed level at once;
 * otherwise Update polls streaming progress each frame, writes the remaining percentage to guiTex,
 * and loads the level on completion. Start must fill cars before any terrain button is clicked,
 * since the handlers index into it.
 */
using System;

[Serializable]
public class chooseScenCar : UnityEngine.MonoBehaviour
{
	private UnityEngine.GUIStyle currentStyle;

	public UnityEngine.GUIText guiTex;

	public float percentageLoaded;

	public UnityEngine.TextMesh text2;

	public UnityEngine.Rect texRect;

	/// <summary>
	/// Number of car slots. Start sizes cars with it, and Next stops at index i - 1, so with the
	/// default 3 carNUm stays between 0 and 2.
	/// </summary>
	public int i;

	public UnityEngine.Texture nTex;

	public UnityEngine.Texture dTex;

	private bool initLoad;

	private int option;

	/// <summary>
	/// Index into cars of the car on display; it starts at the field default of 0.
	/// </summary>
	public int carNUm;

	public UnityEngine.GameObject car1;

	public UnityEngine.GameObject car2;

	public UnityEngine.GameObject car3;

	public UnityEngine.GameObject[] cars;

	public UnityEngine.Vector3 showPos;

	public UnityEngine.Vector3 outPos;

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

	public chooseScenCar()
	{
		texRect = new UnityEngine.Rect(UnityEngine.Screen.width * 7 / 10, UnityEngine.Screen.height * 2.5f / 10, UnityEngine.Screen.width * 2 / 10, UnityEngine.Screen.height * 1 / 10);
		i = 3;
		initLoad = true;
		// showPos is applied as a local position and outPos as a world position far from the
		// preview; a hidden car is only moved away, not disabled.
		showPos = new UnityEngine.Vector3(0, -2, 17);
		outPos = new UnityEngine.Vector3(1000, 1000, 1000);
	}

	public virtual void Start()
	{
		// The array gets i slots but exactly three cars are assigned, so the three assignments
		// need i to be at least 3.
		cars = new UnityEngine.GameObject[i];
		cars[0] = car1;
		cars[1] = car2;
		cars[2] = car3;
	}

	public virtual void Update()
	{
		if (playClicked4)
		{
			if (UnityEngine.Application.GetStreamProgressForLevel(4) == 1)
			{
				loadNow4 = true;
				guiTex.text = string.Empty;
			}
			else
			{
				// Gives the remaining percentage; for example, a progress of 0.82 gives 82 and "18
				// % remaining".
				percentageLoaded = UnityEngine.Application.GetStreamProgressForLevel(4) * 100;
				per = UnityEngine.Mathf.RoundToInt(percentageLoaded);
				guiTex.text = (100 - per).ToString() + " % remaining";
			}
		}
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
		if (initLoad)
		{
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 7 / 10, UnityEngine.Screen.height * 2.5f / 10, UnityEngine.Screen.width * 2 / 10, UnityEngine.Screen.height * 1 / 10), "Hilly Terrain"))
			{
				initLoad = false;
				option = 1;
				text2.text = "Difficulty";
				// Shows the first car with zero rotation; Prev and Next later show cars turned 90
				// degrees about y.
				cars[0].transform.localPosition = showPos;
				cars[0].transform.localEulerAngles = new UnityEngine.Vector3(0, 0, 0);
			}
		}
		if (!initLoad && option == 1)
		{
			// The && skips drawing Prev when carNUm is 0, so carNUm - 1 is never below 0.
			if (carNUm > 0 && UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 2.7f / 10, UnityEngine.Screen.height * 7 / 10, UnityEngine.Screen.width * 1.8f / 10, UnityEngine.Screen.height * 0.8f / 10), "Prev"))
			{
				// The shown car is moved out before carNUm changes, so the old index is the one
				// that gets hidden.
				cars[carNUm].transform.position = outPos;
				cars[carNUm - 1].transform.localPosition = showPos;
				cars[carNUm - 1].transform.localEulerAngles = new UnityEngine.Vector3(0, 90, 0);
				carNUm--;
			}
			// Next is drawn only while carNUm is below i - 1 (below 2 with three cars), which
			// keeps carNUm + 1 inside cars.
			if (carNUm < i - 1 && UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 5.5f / 10, UnityEngine.Screen.height * 7 / 10, UnityEngine.Screen.width * 1.8f / 10, UnityEngine.Screen.height * 0.8f / 10), "Next"))
			{
				cars[carNUm].transform.position = outPos;
				cars[carNUm + 1].transform.localPosition = showPos;
				cars[carNUm + 1].transform.localEulerAngles = new UnityEngine.Vector3(0, 90, 0);
				carNUm++;
			}
			// Only carNUm 0 and 1 map to levels (4 and 5 here); with carNUm 2, Play sets no flag
			// and loads nothing.
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 4 / 10, UnityEngine.Screen.height * 8.15f / 10, UnityEngine.Screen.width * 2 / 10, UnityEngine.Screen.height * 0.8f / 10), "Play"))
			{
				if (carNUm == 0)
				{
					playClicked4 = true;
					playClicked7 = false;
					playClicked6 = false;
					playClicked5 = false;
					// A fully streamed level loads at once; otherwise playClicked4 leaves the wait
					// to Update.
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
				if (carNUm == 1)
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
		}
		// Same carousel for Inside City, where carNUm 0 and 1 map to levels 6 and 7.
		if (!initLoad && option == 2)
		{
			if (carNUm > 0 && UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 2.7f / 10, UnityEngine.Screen.height * 7 / 10, UnityEngine.Screen.width * 1.8f / 10, UnityEngine.Screen.height * 0.8f / 10), "Prev"))
			{
				cars[carNUm].transform.position = outPos;
				cars[carNUm - 1].transform.localPosition = showPos;
				cars[carNUm - 1].transform.localEulerAngles = new UnityEngine.Vector3(0, 90, 0);
				carNUm--;
			}
			if (carNUm < i - 1 && UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 5.5f / 10, UnityEngine.Screen.height * 7 / 10, UnityEngine.Screen.width * 1.8f / 10, UnityEngine.Screen.height * 0.8f / 10), "Next"))
			{
				cars[carNUm].transform.position = outPos;
				cars[carNUm + 1].transform.localPosition = showPos;
				cars[carNUm + 1].transform.localEulerAngles = new UnityEngine.Vector3(0, 90, 0);
				carNUm++;
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 4 / 10, UnityEngine.Screen.height * 8.15f / 10, UnityEngine.Screen.width * 2 / 10, UnityEngine.Screen.height * 0.8f / 10), "Play"))
			{
				if (carNUm == 0)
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
				if (carNUm == 1)
				{
					playClicked7 = true;
					playClicked5 = false;
					playClicked6 = false;
					playClicked4 = false;
					if (UnityEngine.Application.GetStreamProgressForLevel(7) == 1)
					{
						loadNow7 = true;
						loadNow6 = false;
						loadNow4 = false;
						loadNow5 = false;
						guiTex.text = string.Empty;
					}
					if (loadNow7) UnityEngine.Application.LoadLevel(7);
				}
			}
		}
		// Drawn after the option blocks, so clicking Inside City shows the carousel from the next
		// pass; it labels text2 "Car", where Hilly Terrain uses "Difficulty".
		if (initLoad)
		{
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width * 7 / 10, UnityEngine.Screen.height * 4 / 10, UnityEngine.Screen.width * 2 / 10, UnityEngine.Screen.height * 1 / 10), "Inside City"))
			{
				initLoad = false;
				option = 2;
				text2.text = "Car";
				// The carousel buttons need initLoad false, so carNUm cannot change before a
				// terrain is chosen and this is the car at its initial index.
				cars[carNUm].transform.localPosition = showPos;
				cars[carNUm].transform.localEulerAngles = new UnityEngine.Vector3(0, 0, 0);
			}
		}
	}

	public virtual void InitStyles()
	{
		if (currentStyle == null)
		{
			currentStyle = new UnityEngine.GUIStyle(UnityEngine.GUI.skin.box);
			currentStyle.normal.background = MakeTex(2, 2, new UnityEngine.Color(0.25f, 1f, 0.75f, 0.5f));
		}
	}

	public virtual UnityEngine.Texture2D MakeTex(int width, int height, UnityEngine.Color col)
	{
		UnityEngine.Color[] a = new UnityEngine.Color[width * height];
		// This local i hides the field i, so filling the texture leaves the car count untouched.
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
