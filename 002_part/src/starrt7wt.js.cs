/*
 * Freezes five cars until a countdown camera object is gone, then runs a timed 3-2-1-Go countdown.
 * The countdown starts the race, records the start time and releases the cars with a short random
 * power handicap. Start stores each wheelForce and zeroes it before starting RunCountdown, which
 * restores those values at the end. OnGUI draws Restart and Quit buttons, plus a Pause button once
 * Go is shown.
 */
using UnityEngine;
using System.Collections;      

[System.Serializable]
public class starrt7wt : MonoBehaviour 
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
public CarStatsP c1;
public gamecontroller script;


public TextMesh threeDText;
public GameObject countDcam;
public bool boolVar;
public CarCamera20junn carcamscrpt;
public int[] rd;

public int laps;

public float raceStrtTime;


public Material otherSkybox;


int choice = 1;
bool choiceMade = false;
public virtual void Awake() 
{
// Awake runs before any Start, so the scene-wide ambient light is set before the countdown logic
// begins.
RenderSettings.ambientLight = Color.white;
}

int lapP;

CarStatsP csP;
CarStats cs2;
carStatsS csS;

/// <summary>
/// Saves each car's wheelForce before zeroing it, so RunCountdown can restore the real values
/// later.
/// </summary>
public virtual System.Collections.IEnumerator Start()
{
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



// Checks about once per frame. In Unity a destroyed or unassigned countDcam compares equal to
// null, which ends the wait.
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

// Go shows 5.75 s into the countdown, and pauseactive then lets OnGUI draw the Pause button.
guiText.text = "Go";

pauseactive = true; 

yield return new WaitForSeconds(0.45f);


guiText.text = string.Empty;

xx2.starrt = true;

sport.raceStart = true;
don.raceStart = true;
sp2.raceStart = true;

// Both start times come from the same moment, in seconds since the level loaded, just as the race
// flags are set.
c1.startTime = Time.timeSinceLevelLoad;

raceStrtTime = Time.timeSinceLevelLoad;

yield return new WaitForSeconds(0.05f);



// Float Random.Range can return either bound, so each divisor lies between 1 and its limit. cr2
// can drop to about a fifth, for example 950 / 4.75 = 200.
cr2.wheelForce = cr2W/Random.Range(1f,4.75f);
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
    if(GUI.Button(new Rect((Screen.width*0.7f/25),(Screen.height*23)/25,(Screen.width*2.5f/25),(Screen.height*1.4f)/25),"Restart"))
    {
    // timeScale is global and survives level loads, so a paused game is unpaused before reloading.
    Time.timeScale = 1;
    Application.LoadLevel(Application.loadedLevel);
    }
 
    // Make the second button.
    if(GUI.Button(new Rect((Screen.width*3.4f/25),(Screen.height*23)/25,(Screen.width*2.5f/25),(Screen.height*1.4f)/25),"Quit")){

    Time.timeScale = 1;
    Application.LoadLevel(3);

    }

	
	if(pauseactive)
	{
		
		if(GUI.Button(new Rect((Screen.width*6.1f/25),(Screen.height*23)/25,(Screen.width*2.5f/25),(Screen.height*1.4f)/25),"Pause")){
		
		// A timeScale of 0 also stalls the remaining WaitForSeconds in RunCountdown.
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
	// The style is built only on the first OnGUI call, using a 2 by 2 texture of one translucent
	// colour.
	currentStyle = new GUIStyle(GUI.skin.box);
	currentStyle.normal.background = MakeTex(2,2,new Color(0.25f,1.0f,0.75f,0.5f));
    
}

}



public virtual Texture2D MakeTex(int width, int height, Color col)
{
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
