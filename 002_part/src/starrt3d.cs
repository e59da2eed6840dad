/*
 * Runs a timed 3-2-1-Go countdown on a 3D text as soon as the object starts, holding five cars at
 * zero wheelForce until the race begins. RunCountdown saves each car's wheelForce in the matching
 * ...W field before zeroing it. After Go, four cars run on a fixed fraction of their force for one
 * second, while sport gets full force at once. OnGUI draws Restart and Quit buttons that reload
 * the current level or load level 3.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class starrt3d : MonoBehaviour 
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
    public GameObject imagegui3;
    public GameObject imagegui2;


    public int laps;


    public Material otherSkybox;


    int choice = 1;
    bool choiceMade = false;


    int lapP;
    public virtual void Start()
    {
        // Both image objects start hidden, and nothing in this class shows them again.
        imagegui2.guiTexture.active = false;
        imagegui3.guiTexture.enabled = false;
        StartCoroutine(RunCountdown());

    }

    CarStatsP csP;
    CarStats cs2;
    carStatsS csS;

    public virtual System.Collections.IEnumerator RunCountdown()

    {
        AI2 = GameObject.Find("car2");
        AI3 = GameObject.Find("csport_cat");
        plaer = GameObject.Find("catamount");




        guiText.text = string.Empty;


        threeDText.text = "aa";

        // These saves must happen before the zeroing below, because the restore at the end reads
        // these fields.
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







        threeDText.text = "3";
        yield return new WaitForSeconds(2.3f);

        guiText.text = string.Empty;

        threeDText.text = string.Empty;

        yield return new WaitForSeconds(0.2f);

        threeDText.text = "2";
        yield return new WaitForSeconds(2.1f);
        guiText.text = string.Empty;

        threeDText.text = string.Empty;

        yield return new WaitForSeconds(0.15f);

        threeDText.text = "1";

        yield return new WaitForSeconds(1f);

        // Go appears 5.75 s after the start (2.3 + 0.2 + 2.1 + 0.15 + 1), and the race flags are
        // set 0.5 s later.
        threeDText.text = "Go";

        yield return new WaitForSeconds(0.5f);




        guiText.text = string.Empty;

        threeDText.text = string.Empty;

        xx2.starrt = true;

        sport.raceStart = true;
        don.raceStart = true;
        sp2.raceStart = true;

        yield return new WaitForSeconds(0.05f);

        // Fixed start handicap for one second: cr2 gets one eighth, so a saved 800 becomes 100.
        // don gets one fifth, and sp2 and c45 one seventh.
        cr2.wheelForce = cr2W / 8;
        don.wheelForce = donW / 5;
        sp2.wheelForce = sp2W / 7;
        c45.wheelForce = c45W / 7;
        sport.wheelForce = sportW;


        yield return new WaitForSeconds(1f);

        // sport is left out of the restore because it was never reduced.
        cr2.wheelForce = cr2W;
        don.wheelForce = donW;
        sp2.wheelForce = sp2W;
        c45.wheelForce = c45W;

    }



    public virtual void OnGUI()
    {
        InitStyles();

        // Positions are fractions of the screen. The left edge is at 22/20/25, that is 1.1/25 or
        // 4.4 % of the width, the top is at 23/25 of the height, and the size is 2.9/25 by 1.4/25.
        if (GUI.Button(new Rect((Screen.width * (22f / 20) / 25), ((Screen.height * 23) / 25), (Screen.width * 2.9f / 25), (Screen.height * (2 - 0.6f) / 25)), "Restart"))
        {
            Application.LoadLevel(Application.loadedLevel);
        }

        // Make the second button.
        if (GUI.Button(new Rect((Screen.width * 4.25f / 25), ((Screen.height * 23) / 25), (Screen.width * 2.9f / 25), (Screen.height * (2 - 0.6f) / 25)), "Quit"))
        {

            Application.LoadLevel(3);

        }
    }


    GUIStyle currentStyle;
    public virtual void InitStyles()
    {
        if (currentStyle == null)
        {
            currentStyle = new GUIStyle(GUI.skin.box);
            currentStyle.normal.background = MakeTex(2, 2, new Color(0.25f, 1.0f, 0.75f, 0.5f));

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

    public virtual void Main() { }

}
