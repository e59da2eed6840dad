/*
 * Runs a two-step scene menu: OnGUI first offers a terrain choice, then lets the player page
 * through three car objects and press Play, and Update finishes loading the chosen level once it
 * has streamed in. The terrain choice (option) and the car index (carNUm) together pick one of
 * levels 4 to 7. The playClicked and loadNow flags carry that pick from OnGUI to Update. A car is
 * shown by moving it to showPos and hidden by moving it to outPos. Start must fill the cars array
 * before the first OnGUI pass, since every button reads it.
 */
using UnityEngine;

[System.Serializable]
public class chooseScenCar2:MonoBehaviour{

    /// <summary>
    /// Stays null until InitStyles builds it, and is built only once.
    /// </summary>
    GUIStyle currentStyle = null;
    /// <summary>
    /// Shows the remaining download percent for the chosen level, and is cleared once that level
    /// has fully streamed.
    /// </summary>
    public GUIText guiTex;
	public float percentageLoaded;
    public TextMesh text2;




    public Rect texRect = new Rect(Screen.width*7/10, Screen.height*2.5f/10, Screen.width*2/10, Screen.height*1/10);

    /// <summary>
    /// Count of car slots: it sets the length of cars in Start and the bound Next checks against,
    /// so with 3 the index runs 0 to 2.
    /// </summary>
    public int  i=3;
    public Texture nTex;
    public Texture dTex;

    /// <summary>
    /// True while the terrain buttons are showing; either terrain button clears it, which hides
    /// both and brings up the car picker.
    /// </summary>
    bool initLoad=true;
    /// <summary>
    /// 1 after Hilly Terrain and 2 after Inside City; it selects which pair of levels Play can
    /// load, and stays 0 until one is pressed.
    /// </summary>
    int option;
    /// <summary>
    /// Index into cars of the car now on display.
    /// </summary>
    public int carNUm;

   

    public GameObject car1;
    public GameObject car2;
    public GameObject car3;

    public GameObject[] cars; 

    /// <summary>
    /// The chosen car is moved to this local position; cars being hidden are moved to outPos as a
    /// world position.
    /// </summary>
    public Vector3 showPos=new Vector3(0,-2,17);
    public Vector3 outPos= new Vector3(1000,1000,1000);

   

	
	/// <summary>
	/// Copies the three inspector slots into cars; car1 to car3 must all be assigned, because the
	/// menu moves them without checking for null.
	/// </summary>
	public void Start () {


       cars = new GameObject[i];
       cars[0]=car1;
       cars[1]=car2;
       cars[2]=car3;
 
		
	}
	
  
    /// <summary>
    /// A playClicked flag tells Update which level to poll for stream progress; a loadNow flag
    /// marks a level as ready to load. The digit in each name is the level index it guards.
    /// </summary>
    bool playClicked4, playClicked5,playClicked6, playClicked7;
    bool loadNow4, loadNow5,loadNow6,loadNow7;
	public gamecontroller script;

    public int per;
    /// <summary>
    /// Polls every frame, so a Play press made before the level finished streaming still loads it
    /// later. Each playClicked test guards only the if/else after it; the LoadLevel line that
    /// follows checks loadNow alone.
    /// </summary>
    public void Update () {

        if (playClicked4==true)
       
        if (Application.GetStreamProgressForLevel(4) == 1 )
        {
            loadNow4 = true;
            guiTex.text = "";
        }
        else
        {
            // Example: progress 0.374 gives 37.4, which rounds to 37, so the text reads "63 %
            // remaining".
            percentageLoaded = Application.GetStreamProgressForLevel(4) * 100 ;
            per = Mathf.RoundToInt(percentageLoaded);

            guiTex.text = (100-per).ToString() + " % remaining";
        }

        if (loadNow4 == true) Application.LoadLevel(4); 



        if (playClicked5 == true)

            if (Application.GetStreamProgressForLevel(5) == 1)
            {
                loadNow5 = true;
                guiTex.text = "";
            }
            else
            {
                percentageLoaded = Application.GetStreamProgressForLevel(5) * 100;
                per = Mathf.RoundToInt(percentageLoaded); 
                guiTex.text = (100-per).ToString() + " % remaining";
            }

        if (loadNow5 == true) Application.LoadLevel(5);



        if (playClicked6 == true)

            if (Application.GetStreamProgressForLevel(6) == 1)
            {
                loadNow6 = true;
                guiTex.text = "";
            }
            else
            {
                percentageLoaded = Application.GetStreamProgressForLevel(6) * 100;
                per = Mathf.RoundToInt(percentageLoaded); 
                guiTex.text = (100-per).ToString() + " % remaining";
            }

        if (loadNow6 == true) Application.LoadLevel(6);


        if (playClicked7 == true)

            if (Application.GetStreamProgressForLevel(7) == 1)
            {
                loadNow7 = true;
                guiTex.text = "";
            }
            else
            {
                percentageLoaded = Application.GetStreamProgressForLevel(7) * 100;
                per = Mathf.RoundToInt(percentageLoaded);
 
                guiTex.text = (100-per).ToString() + " % remaining";
            }

        if (loadNow7 == true) Application.LoadLevel(7); 
    }

   
    /// <summary>
    /// Immediate-mode GUI: buttons are redrawn and tested on each call, so the initLoad and option
    /// checks decide which screen is drawn in that pass.
    /// </summary>
    public void OnGUI()
    {

        // Pressing Hilly Terrain clears initLoad partway through this pass, so the option 1 picker
        // below is drawn at once and the Inside City button at the end is skipped.
        if(initLoad==true)

        if (GUI.Button(new Rect(Screen.width * 7 / 10, Screen.height * 2.5f / 10, Screen.width * 2 / 10, Screen.height * 1 / 10), "Hilly Terrain"))
        {

            initLoad = false;
            option = 1;
            text2.text = "Difficulty";
            // Shows cars[0] facing 0 degrees; Prev and Next later turn each newly shown car to 90
            // degrees.
            cars[0].transform.localPosition = showPos;
            cars[0].transform.localEulerAngles = new Vector3(0, 0, 0);




        }


        if(initLoad==false)
        if (option == 1)
        {
           
         
            
             // Prev is drawn only from index 1 up, which keeps carNUm - 1 inside the array.
             if (carNUm > 0)
             {
                 if (GUI.Button(new Rect(Screen.width * 2.7f / 10, Screen.height * 7 / 10, Screen.width * 1.8f / 10, Screen.height * 0.8f / 10), "Prev"))
                 {
                     // Hides the current car before decrementing and turns the one now shown.
                     cars[carNUm].transform.position = outPos;
                     cars[carNUm - 1].transform.localPosition = showPos;
                     cars[carNUm - 1].transform.localEulerAngles = new Vector3(0, 90, 0);
                     carNUm--;
                 }
             }
             // Next is drawn only below i - 1; with i = 3, index 2 is the last car and gets no
             // Next button.
             if (carNUm < i - 1)
             {
                 if (GUI.Button(new Rect(Screen.width * 5.5f / 10, Screen.height * 7 / 10, Screen.width * 1.8f / 10, Screen.height * 0.8f / 10), "Next"))
                 {
                     cars[carNUm].transform.position = outPos;
                     cars[carNUm + 1].transform.localPosition = showPos;
                     cars[carNUm + 1].transform.localEulerAngles = new Vector3(0, 90, 0);
                     carNUm++;
                 }
             }



             // Play maps the car index to a level: for this terrain, index 0 loads level 4 and
             // index 1 loads level 5. Index 2 has no branch, so Play does nothing for it.
             if (GUI.Button(new Rect(Screen.width * 4 / 10, (Screen.height * 8.15f) / 10, Screen.width * 2 / 10, Screen.height * 0.8f / 10), "Play"))
             {


                 if (carNUm == 0)
                 {
                     // Clearing the other playClicked flags makes Update poll only this level, so
                     // guiTex reports its progress alone.
                     playClicked4 = true;
                     playClicked7 = false;
                     playClicked6 = false;
                     playClicked5 = false;
                     // If the level has fully streamed it loads in this pass. Otherwise loadNow4
                     // is left unchanged, and Update loads the level once its progress reaches 1.
                     if (Application.GetStreamProgressForLevel(4) == 1)
                     {
                        loadNow4 = true;
                        loadNow6 = false;
                        loadNow5 = false;
                        loadNow7 = false;
                        guiTex.text = "";
                    
                    }


                    if (loadNow4 == true) Application.LoadLevel(4);
               
                 }
                 if (carNUm == 1)
                 {
                     playClicked5 = true;
                     playClicked7 = false;
                     playClicked6 = false;
                     playClicked4 = false;

                     if (Application.GetStreamProgressForLevel(5) == 1)
                     {
                        loadNow5 = true;
                        loadNow6 = false;
                        loadNow4 = false;
                        loadNow7 = false;
                        guiTex.text = "";
                    }


                    if (loadNow5 == true) Application.LoadLevel(5);
               
                 }


             }


        }



        // Same picker for Inside City, but Play maps index 0 to level 6 and index 1 to level 7.
        if (initLoad == false)
        if (option == 2)
        {
           
         
            
             if (carNUm > 0)
             {
                 if (GUI.Button(new Rect(Screen.width * 2.7f / 10, Screen.height * 7 / 10, Screen.width * 1.8f / 10, Screen.height * 0.8f / 10), "Prev"))
                 {
                     cars[carNUm].transform.position = outPos;
                     cars[carNUm - 1].transform.localPosition = showPos;
                     cars[carNUm - 1].transform.localEulerAngles = new Vector3(0, 90, 0);
                     carNUm--;
                 }
             }
             if (carNUm < i - 1)
             {
                 if (GUI.Button(new Rect(Screen.width * 5.5f / 10, Screen.height * 7 / 10, Screen.width * 1.8f / 10, Screen.height * 0.8f / 10), "Next"))
                 {
                     cars[carNUm].transform.position = outPos;
                     cars[carNUm + 1].transform.localPosition = showPos;
                     cars[carNUm + 1].transform.localEulerAngles = new Vector3(0, 90, 0);
                     carNUm++;
                 }
             }

             if (GUI.Button(new Rect(Screen.width * 4 / 10, (Screen.height * 8.15f) / 10, Screen.width * 2 / 10, Screen.height * 0.8f / 10), "Play"))
             {


                 if (carNUm == 0)
                 {
                   
                     playClicked6 = true;
                     playClicked7 = false;
                     playClicked4 = false;
                     playClicked5 = false;
                     if (Application.GetStreamProgressForLevel(6) == 1)
                     {
                        loadNow6 = true;
                        loadNow4 = false;
                        loadNow5 = false;
                        loadNow7 = false;
                        guiTex.text = "";
                    }
                    if (loadNow6 == true) Application.LoadLevel(6);
             
                 }
                 if (carNUm == 1)
                 {
                     playClicked7 = true;
                     playClicked5 = false;
                     playClicked6 = false;
                     playClicked4 = false;

                     if (Application.GetStreamProgressForLevel(7) == 1)
                     {
                    
                        loadNow7 = true;
                        loadNow6 = false;
                        loadNow4 = false;
                        loadNow5 = false;
                        guiTex.text = "";
                    }
                    if (loadNow7 == true) Application.LoadLevel(7);
           
              
                }


             }


         }


        // Drawn last, so it appears only while initLoad is still true after the Hilly Terrain
        // check; it shows cars[carNUm] rather than cars[0].
        if (initLoad == true)
            if (GUI.Button(new Rect(Screen.width * 7 / 10, Screen.height * 4 / 10, Screen.width * 2 / 10, Screen.height * 1 / 10), "Inside City"))
            {
                initLoad = false;

                option = 2;
                text2.text = "Car";
                cars[carNUm].transform.localPosition = showPos;
                cars[carNUm].transform.localEulerAngles = new Vector3(0, 0, 0);


              
            }

    }
    /// <summary>
    /// Reads GUI.skin, which Unity allows only while OnGUI is running, so this must be called from
    /// OnGUI.
    /// </summary>
    public  void InitStyles()
    {
        if (currentStyle == null)
        {
            currentStyle = new GUIStyle(GUI.skin.box);
            currentStyle.normal.background = MakeTex(2, 2, new Color(0.25f, 1f, 0.75f, .5f));
                
        }
    }



    /// <summary>
    /// Fills width * height pixels with col, so MakeTex(2, 2, c) gives four pixels of c. Apply is
    /// what sends the SetPixels data to the texture used for drawing.
    /// </summary>
    public Texture2D MakeTex(int width, int height, Color col)
    {
        Color[] pix = new Color[width * height];
        int i;
        for (i = 0; i < pix.Length; ++i)
        {
            pix[i] = col;
        }
        Texture2D result = new Texture2D(width, height);
        result.SetPixels(pix);
        result.Apply();
        return result;
    }

    
}
