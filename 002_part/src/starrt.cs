/*
 * Runs a start countdown. It saves each AI car's wheelForce and sets it to zero so the cars cannot
 * drive, shows Get, Set and Go on guiText with timed pauses, then sets the start flags and
 * restores the forces in two stages. The OnGUI buttons reload the current level or load level 3.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class starrt : MonoBehaviour {

	public GameObject AI1;
	public GameObject AI2;
	public GameObject AI3;
	public GameObject plaer;
	public sports_car sport;
	public car2_scr cr2;
	public donSc don;
	public sport2 sp2;
	public car45Sc c45;
	public float sportW;
	public float cr2W;
	public float donW;
	public float sp2W;
	public float c45W;
	
	public Car xx2;
	private int choice=1;
	public gamecontroller script;
	public TextMesh threeDText;
	public CarCamera20junn carcamscrpt;
	public Material otherSkybox;
	
	private bool choiceMade;


	public int laps;
	private int lapP;
	private CarStatsP csP;
	
	
	private CarStats cs2;
	
	private carStatsS csS;
	private GUIStyle currentStyle;

	public void Awake (){
	RenderSettings.ambientLight = Color.grey;
	}
	
	
	public void Start (){
	StartCoroutine(RunCountdown());
	}

	public IEnumerator RunCountdown (){
	AI2 = GameObject.Find("car2");
	AI3 = GameObject.Find("csport_cat");
	plaer = GameObject.Find("catamount");
	guiText.text = "";
	// Forces must be saved before they are zeroed, because the restore steps read these copies.
	sportW = sport.wheelForce;
	cr2W = cr2.wheelForce;
	donW = don.wheelForce;
	sp2W = sp2.wheelForce;
	c45W = c45.wheelForce;
	sport.wheelForce = 0;
	cr2.wheelForce = 0;
	don.wheelForce = 0;
	sp2.wheelForce = 0;
	c45.wheelForce = 0;
	
	guiText.text = "Get";
	yield return new WaitForSeconds(2.3f);
	guiText.text = "";
	yield return new WaitForSeconds(0.2f);
	guiText.text = "Set";
	yield return new WaitForSeconds(2.1f);
	guiText.text = "";
	yield return new WaitForSeconds(0.15f);
	guiText.text = "Go";
	yield return new WaitForSeconds(1.0f);
	guiText.text = "";
	xx2.starrt = true;
	sport.raceStart = true;
	don.raceStart = true;
	sp2.raceStart = true;
	yield return new WaitForSeconds(0.05f);
	// 0.05 s after Go, cr2 gets an eighth of its force, the others a third, and sport its full
	// force; one second later all are fully restored, so donW 300 gives 100, then 300.
	cr2.wheelForce = cr2W/8;
	don.wheelForce = donW/3;
	sp2.wheelForce = sp2W/3;
	c45.wheelForce = c45W/3;
	sport.wheelForce = sportW;
	yield return new WaitForSeconds(1);
	cr2.wheelForce = cr2W;
	don.wheelForce = donW;
	sp2.wheelForce = sp2W;
	c45.wheelForce = c45W;

	}


	public void OnGUI () {
        InitStyles();	
	
		// Button rectangles scale with the screen: at 1000x500, Restart sits at (44,460) with size
		// 116x28.
		if( GUI.Button (new Rect (Screen.width*1.1f/25, Screen.height*23/25, Screen.width*2.9f/25, Screen.height*1.4f/25),"Restart")){
		Application.LoadLevel(Application.loadedLevel);
		}
		if( GUI.Button (new Rect (Screen.width*4.25f/25, Screen.height*23/25, Screen.width*2.9f/25, Screen.height*1.4f/25),"Quit")){
		Application.LoadLevel(3);
		}
}

	public void InitStyles()
    {
        // The null check builds the style and its 2x2 texture only on the first OnGUI call.
        if( currentStyle == null )
        {		
            currentStyle = new GUIStyle( GUI.skin.box );
		currentStyle.normal.background = MakeTex( 2, 2, new Color( 0.25f, 1.0f, 0.75f, 0.5f ) );
        }
    }

	/// <summary>
	/// Fills a width-by-height texture with one colour; Apply uploads the pixels so they take
	/// effect.
	/// </summary>
	public Texture2D MakeTex( int width, int height, Color col )
    {
        var pix = new Color[width * height];
        for( var i = 0; i < pix.Length; i++ )
            pix[i] = col;
        var result = new Texture2D( width, height );
        result.SetPixels( pix );
        result.Apply();
        return result;
    }
}
