/*
 * Runs the car and scene menu: while no terrain is picked, OnGUI offers Hilly Terrain and Inside
 * City, then shows Prev, Next and Play for three car objects, with text22 describing the car on
 * display. Option and carNUm together pick level 4 or 5 for Hilly Terrain, and level 6 or 7 for
 * Inside City. Play either loads that level at once or leaves a playClicked flag for Update.
 * Update shows the remaining stream percent in guiTex and loads the level once its progress
 * reaches 1. Cars are swapped by moving the chosen one to showPos and the previous one to outPos,
 * and Start must fill cars before any button is drawn.
 */
using UnityEngine;

[System.Serializable]
public class chooseScenCarNew:MonoBehaviour{

    public TextMesh t;
    /// <summary>
    /// Null until InitStyles builds it, and built only once.
    /// </summary>
    GUIStyle currentStyle = null;
    public GUIText guiTex;
	public float percentageLoaded;
    public Rect texRect = new Rect(Screen.width*7/10, Screen.height*2.5f/10, Screen.width*2/10, Screen.height*1/10);

    /// <summary>
    /// Number of car slots: it is both the length of cars and the bound for Next, so indexes run 0
    /// to i - 1.
    /// </summary>
    public int  i=3;



    /// <summary>
    /// Holds the description of the car at carNUm: indexes 0 and 1 get handling notes, and index 2
    /// reads Locked.
    /// </summary>
    public GUIText text22;


    public Texture nTex;
    public Texture dTex;

    /// <summary>
    /// True only before a terrain button is pressed; clearing it replaces the terrain buttons with
    /// the car picker.
    /// </summary>
    bool initLoad=true;
    /// <summary>
    /// 1 for Hilly Terrain and 2 for Inside City; it stays 0 until one is pressed, so neither
    /// picker block runs before that.
    /// </summary>
    int option;
    public int carNUm;

   

    public GameObject car1;
    public GameObject car2;
    public GameObject car3;

    public GameObject[] cars; 

    /// <summary>
    /// Local position of the car on display; outPos is the world position that hidden cars are
    /// moved to.
    /// </summary>
    public Vector3 showPos=new Vector3(0,-1,17);
    public Vector3 outPos= new Vector3(1000,1000,1000);

   

    public void Awake()
    {
    }

	/// <summary>
	/// Builds cars with length i and fills slots 0 to 2 from the inspector fields, so i has to be
	/// at least 3 and car1 to car3 must be assigned.
	/// </summary>
	public void Start () {

       cars = new GameObject[i];
       cars[0]=car1;
       cars[1]=car2;
       cars[2]=car3;
 
		
	}
	
  
    /// <summary>
    /// playClicked N asks Update to watch level N's stream progress; loadNow N means level N is
    /// ready and is loaded on the next check.
    /// </summary>
    bool playClicked4, playClicked5,playClicked6, playClicked7;
    bool loadNow4, loadNow5,loadNow6,loadNow7;
	public gamecontroller script;

    public int per;
    /// <summary>
    /// Runs each frame to finish a Play press whose level was still streaming. Each playClicked
    /// test guards only the if/else after it; the LoadLevel line that follows checks loadNow alone.
    /// </summary>
    public void Update () {


        if (playClicked4 == true)

            if (Application.GetStreamProgressForLevel(4) == 1)
            {
                loadNow4 = true;
                guiTex.text = "";
            }
            else
            {
                // Example: progress 0.82 gives 82, so guiTex reads "18 % remaining".
                percentageLoaded = Application.GetStreamProgressForLevel(4) * 100;
                per = Mathf.RoundToInt(percentageLoaded);

                guiTex.text = (100 - per).ToString() + " % remaining";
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
                guiTex.text = (100 - per).ToString() + " % remaining";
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
                guiTex.text = (100 - per).ToString() + " % remaining";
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

                guiTex.text = (100 - per).ToString() + " % remaining";
            }

        if (loadNow7 == true) Application.LoadLevel(7); 
    }



  
    /// <summary>
    /// Redraws and tests every button on each GUI event; initLoad and option decide whether the
    /// terrain screen or one of the two picker screens is drawn.
    /// </summary>
    public void OnGUI()
    {

        // Pressing Hilly Terrain clears initLoad partway through this pass, so the option 1 picker
        // below is drawn straight away and the Inside City button at the end is skipped.
        if(initLoad==true)

            if (GUI.Button(new Rect(Screen.width * 6.1f / 10, Screen.height * 4.5f / 10, Screen.width * 2 / 10, Screen.height * 1 / 10), "Hilly Terrain"))
            {

                 initLoad=false;
                 option=1;
                 cars[0].transform.localPosition=showPos;
                 cars[0].transform.localEulerAngles=new Vector3(0,0,0);
                 if (carNUm == 0)
                 {
                     text22.guiText.text = "Smooth and easy to steer";
                     // Runs once per click, not once per frame, so the car turns by only
                     // Time.deltaTime * 20 degrees; with a 0.02 s frame that is 0.4 degrees.
                     cars[0].transform.Rotate(Vector3.up * Time.deltaTime*20);
                 }


             }


       if(initLoad==false)
       if(option==1)
        {
           
         
            
             // Drawn only from index 1 up, which keeps carNUm - 1 inside cars.
             if(carNUm>0)
             {
                 if (GUI.Button(new Rect(Screen.width * 2.7f / 10, Screen.height * 7.5f / 10, Screen.width * 1.8f / 10, Screen.height * 0.8f / 10), "Prev"))
                 {
                     cars[carNUm].transform.position = outPos;
                     cars[carNUm - 1].transform.localPosition = showPos;
                     cars[carNUm - 1].transform.localEulerAngles = new Vector3(0, 90, 0);
                     carNUm--;
                     // A single small turn about the up axis, Time.deltaTime degrees, applied once
                     // per press.
                     cars[carNUm].transform.Rotate(Vector3.up * Time.deltaTime);

                     // The label follows the new carNUm, which is why these checks come after the
                     // decrement.
                     if (carNUm == 0)text22.guiText.text = "Smooth and easy to steer";
                     if (carNUm == 1) text22.guiText.text = "Fast and stable, difficult to steer";
                     if (carNUm == 2) text22.guiText.text = "Locked";
                
                 }
             }
             // With i = 3, Next is hidden at index 2, the last car.
             if(carNUm<i-1)
             {
                 if (GUI.Button(new Rect(Screen.width * 5.5f / 10, Screen.height * 7.5f / 10, Screen.width * 1.8f / 10, Screen.height * 0.8f / 10), "Next"))
                 {
                     cars[carNUm].transform.position = outPos;
                     cars[carNUm+1].transform.localPosition = showPos;
                     cars[carNUm+1].transform.localEulerAngles = new Vector3(0, 90, 0);
                     carNUm++;
                     cars[carNUm].transform.Rotate(Vector3.up * Time.deltaTime);
                     if (carNUm == 0) text22.guiText.text = "Smooth and easy to steer";
                     if (carNUm == 1) text22.guiText.text = "Fast and stable, difficult to steer";
                     if (carNUm == 2) text22.guiText.text = "Locked";

                 }
             }



             // Play for Hilly Terrain: index 0 loads level 4 and index 1 loads level 5. The Locked
             // car at index 2 has no branch, so Play does nothing there.
             if (GUI.Button(new Rect(Screen.width * 4 / 10, (Screen.height * (8.5f)) / 10, Screen.width * 2 / 10, Screen.height * 0.8f / 10), "Play"))
             {


                 if (carNUm == 0)
                 {
                     // Only this level's playClicked stays set, so Update polls and reports this
                     // one level alone.
                     playClicked4 = true;
                     playClicked7 = false;
                     playClicked6 = false;
                     playClicked5 = false;
                     // Progress 1 means fully streamed, and the level loads in this pass. Below 1,
                     // Update keeps polling and loads it later.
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


       // Inside City picker: the paging works the same way, but no turn is applied after Prev or
       // Next, and Play maps index 0 to level 6 and index 1 to level 7.
       if(initLoad==false)
       if(option==2)
        {
           
         
            
             if(carNUm>0)
             {
                 if (GUI.Button(new Rect(Screen.width * 2.7f / 10, Screen.height * 7.5f / 10, Screen.width * 1.8f / 10, Screen.height * 0.8f / 10), "Prev"))
                 {
                     cars[carNUm].transform.position = outPos;
                     cars[carNUm - 1].transform.localPosition = showPos;
                     cars[carNUm - 1].transform.localEulerAngles = new Vector3(0, 90, 0);
                     carNUm--;

                     if (carNUm == 0) text22.guiText.text = "Smooth and easy to steer";
                     if (carNUm == 1) text22.guiText.text = "Fast and stable, difficult to steer";
                     if (carNUm == 2) text22.guiText.text = "Locked";



                 }
             }
             if(carNUm<i-1)
             {
                 if (GUI.Button(new Rect(Screen.width * 5.5f / 10, Screen.height * 7.5f / 10, Screen.width * 1.8f / 10, Screen.height * 0.8f / 10), "Next"))
                 {
                     cars[carNUm].transform.position = outPos;
                     cars[carNUm+1].transform.localPosition = showPos;
                     cars[carNUm+1].transform.localEulerAngles = new Vector3(0, 90, 0);
                     carNUm++;
                     if (carNUm == 0) text22.guiText.text = "Smooth and easy to steer";
                     if (carNUm == 1) text22.guiText.text = "Fast and stable, difficult to steer";
                     if (carNUm == 2) text22.guiText.text = "Locked";



                 }
             }

             if (GUI.Button(new Rect(Screen.width * 4 / 10, ((Screen.height * (8.5f)) / 10), Screen.width * 2 / 10, Screen.height * 0.8f / 10), "Play"))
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


        // Drawn last, so it shows only while initLoad is still true after the Hilly Terrain check
        // above.
        if(initLoad==true)
            if (GUI.Button(new Rect(Screen.width * 1.9f / 10, Screen.height * 4.5f / 10, Screen.width * 2 / 10, Screen.height * 1 / 10), "Inside City"))
            {
                initLoad = false;

                option = 2;
                // Shows cars[carNUm] rather than cars[0], unlike the Hilly Terrain button.
                cars[carNUm].transform.localPosition = showPos;
                cars[carNUm].transform.localEulerAngles = new Vector3(0, 0, 0);
                if (carNUm == 0) text22.guiText.text = "Smooth and easy to steer";
                // Whatever carNUm holds, the label ends as the first car's description.
                text22.guiText.text = "Smooth and easy to steer";


              
            }

    }
    /// <summary>
    /// GUI.skin can be read only while OnGUI is running, so this has to be called from there.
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
    /// Fills width * height pixels with col, so MakeTex(2, 2, c) gives four pixels of c. Apply
    /// pushes the SetPixels data to the texture used for drawing.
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
