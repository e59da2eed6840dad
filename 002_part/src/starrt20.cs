/*
 * Holds five cars still until a countdown camera object is gone, then runs a timed 3-2-1-Go
 * countdown that starts the race and releases the cars with a brief random power handicap. Start
 * saves each car's wheelForce in the matching ...W field and zeroes it, and RunCountdown restores
 * those saved values, so saving has to come first. OnGUI draws Restart and Quit buttons, plus a
 * Pause button once the countdown reaches Go.
 */
using UnityEngine;
using System.Collections;      

[System.Serializable]
public class starrt20 : MonoBehaviour 
{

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
public gamecontroller script;


public TextMesh threeDText;
public GameObject countDcam;
public bool boolVar;
public CarCamera20junn carcamscrpt;
public int[] rd;

public int laps;



public Material otherSkybox;


int choice = 1;
bool choiceMade = false;

int lapP;

CarStatsP csP;
CarStats cs2;
carStatsS csS;

public virtual void Awake() 
{
RenderSettings.ambientLight = Color.gray;

}

public virtual System.Collections.IEnumerator Start()
{

int ij= 0;

// The loop only counts ij up to 5; nothing else runs inside it.
while(ij<5) 

ij = ij +1;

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

// Polls about once per frame. Unity treats a destroyed GameObject as equal to null, so the wait
// ends once countDcam is destroyed or if it was never assigned.
while(countDcam != null)
yield return new WaitForSeconds(Time.deltaTime);

if(countDcam == null)
{
boolVar = true;
StartCoroutine(RunCountdown());
}

}

public virtual System.Collections.IEnumerator RunCountdown()

{ 
AI2 = GameObject.Find("car2");
AI3 = GameObject.Find("csport_cat");
plaer = GameObject.Find("catamount");




guiText.text = string.Empty;

carcamscrpt.applyscript = true;




guiText.text = "3";
yield return new WaitForSeconds(2.3f);
carcamscrpt.tar1 = true;

guiText.text = string.Empty;

yield return new WaitForSeconds(0.2f);

guiText.text = "2";
yield return new WaitForSeconds(2.1f);
carcamscrpt.tar2 = true;
guiText.text = string.Empty;

yield return new WaitForSeconds(0.15f);

guiText.text = "1";

yield return new WaitForSeconds(1f);
carcamscrpt.tar3 = true;

guiText.text = "Go";

// Go appears 5.75 s into the countdown (2.3 + 0.2 + 2.1 + 0.15 + 1). From here OnGUI draws the
// Pause button.
pauseactive = true; 

yield return new WaitForSeconds(0.45f);


guiText.text = string.Empty;

xx2.starrt = true;

sport.raceStart = true;
don.raceStart = true;
sp2.raceStart = true;

yield return new WaitForSeconds(0.05f);



// Each car runs for one second on its saved force divided by a random factor of at least 1. For
// example, a cr2W of 1200 divided by 3 gives 400.
cr2.wheelForce = cr2W/Random.Range(1f,3.75f);
don.wheelForce = donW/Random.Range(1f,3.5f);
sp2.wheelForce = sp2W/Random.Range(1f,3f);
c45.wheelForce = c45W/Random.Range(1f,2.5f);
sport.wheelForce = sportW/Random.Range(1f,2.1f);

yield return new WaitForSeconds(1f);

cr2.wheelForce = cr2W;
don.wheelForce = donW;
sp2.wheelForce = sp2W;
c45.wheelForce = c45W;
sport.wheelForce = sportW;
}

bool pauseactive;
bool paused;
public virtual void OnGUI()
{

InitStyles();



    // Restart the current level.
    if(GUI.Button(new Rect((Screen.width*0.7f/25),(Screen.height*23)/25,(Screen.width*2.7f/25),(Screen.height*1.4f)/25),"Restart"))
    {
    // Time.timeScale is global and persists across level loads, so a paused game is unpaused
    // before reloading.
    Time.timeScale = 1;
    Application.LoadLevel(Application.loadedLevel);
    }
 
    // Make the second button.
    if(GUI.Button(new Rect((Screen.width*3.6f/25),(Screen.height*23)/25,(Screen.width*2.7f/25),(Screen.height*1.4f)/25),"Quit")){

    Time.timeScale = 1;
    Application.LoadLevel(3);

    }

	
	if(pauseactive)
	{
		
		if(GUI.Button(new Rect((Screen.width*6.5f/25),(Screen.height*23)/25,(Screen.width*2.7f/25),(Screen.height*1.4f)/25),"Pause")){
		
		// A timeScale of 0 also stalls WaitForSeconds, so pausing holds any waits still left in
		// RunCountdown. A second press sets it back to 1.
		if(!paused)
		{Time.timeScale =0; }
		else 
		{Time.timeScale = 1; }
		
		paused = !paused;
		
		}
		
	}
		
		
}

GUIStyle currentStyle ;
public virtual void InitStyles()
{
if(currentStyle == null)
{
	currentStyle = new GUIStyle(GUI.skin.box);
	currentStyle.normal.background = MakeTex(2,2,new Color(0.25f,1.0f,0.75f,0.5f));
    
}

}



public virtual Texture2D MakeTex(int width, int height, Color col)
{
	// One entry per pixel, so 2 by 2 fills 4 entries. Apply uploads the pixels.
	Color[] pix = new Color[width * height];
        for (int i = 0; i < pix.Length; i++)
            pix[i] = col;
        Texture2D result = new Texture2D(width, height);
        result.SetPixels(pix);
        result.Apply();
        return result;
}

public virtual void Main(){}
	
}
