/*
 * Shows a loading screen that polls how much of level 3 has streamed and displays the remainder as
 * a percentage. Once streaming is complete, the level is loaded. OnGUI builds a translucent box
 * style once.
 */
using UnityEngine;

[System.Serializable]
public class initmenu : MonoBehaviour {
	private float Sh;
	private float Sw;
	public Texture2D icon;
	public bool toggleBool = true;
	public int toolbarInt = 0;
	public string[] toolbarStrings = new string[] {"Toolbar1", "Toolbar2", "Toolbar3"};
	public Rect windowRect = new Rect (20,20,120,50);
	private GUIStyle currentStyle = null;
	public GUIText guiTex;
	public float percentageLoaded;
	bool loadNow = false;
	bool playClicked = false;
	public gamecontroller script;
	public int per;
	public gamecontroller printX;

	public virtual void Start(){
		Sh = Screen.height;
		Sw = Screen.width;
		Application.backgroundLoadingPriority = ThreadPriority.Normal;
	}

	public virtual void Update() {

		if (Application.GetStreamProgressForLevel(3) == 1)
			guiTex.guiText.text = " ";
		if(playClicked && Application.GetStreamProgressForLevel(3) == 1){
			loadNow = true;
			guiTex.text = " ";
		}

		if (Application.GetStreamProgressForLevel(3) == 1){
			loadNow = true;
			guiTex.text = " ";
		}
		else {
			// For example, progress 0.374 gives per 37 and the text "63 % remaining".
			percentageLoaded = (Application.GetStreamProgressForLevel (3)*100);
			per =  Mathf.RoundToInt(percentageLoaded);
			guiTex.text = (100-per).ToString()+" % remaining";
		}
		if(loadNow)
			Application.LoadLevel (3);
	}

	public virtual void OnGUI() {
		InitStyles();
	}

	public virtual void InitStyles() {
		// GUI.skin is usable only inside OnGUI, so the style is built there on the first call and
		// cached.
		if(currentStyle == null) {
			currentStyle = new GUIStyle(GUI.skin.box);
			currentStyle.normal.background = MakeTex(2, 2, new Color(0f, 1f, 0.75f, 0.5f));
		}
	}

	public virtual Texture2D MakeTex( int width, int height, Color col ) {
		// Every pixel gets the same colour, and Apply uploads them, giving a flat 2×2 texture
		// here.
		Color[] pix = new Color[width * height];
		for(int i = 0; i < pix.Length; ++i) pix[i] = col;
		Texture2D result = new Texture2D(width, height);
		result.SetPixels(pix);
		result.Apply();
		return result; 
	}


	public virtual void WindowFunction() {
	}

	public virtual void Main() {
	}
}
