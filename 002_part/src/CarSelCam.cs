/*
 * Drives a car-selection screen in which the camera glides between marker transforms and a chosen
 * car's level is streamed and then loaded. OnGUI first offers two terrain buttons; picking one
 * stores option and swaps in PREV, NEXT, Back and Play buttons. PREV and NEXT set a direction flag
 * and stamp startTime, and Update then lerps the object one leg per press until the main camera
 * sits on the destination marker. Play picks a level from the option and the current marker (4 and
 * 5 for option 1, 6 and 7 for option 2). Update then reports streaming progress and keeps calling
 * LoadLevel once the level is fully streamed.
 */
using UnityEngine;

[System.Serializable]
public class CarSelCam : MonoBehaviour
{
	public Transform startMarker;
	public Transform secMarker;
	public Transform ThirdMarker;
	public Transform FourthMarker;
	public Transform FithMarker;
	public float speed = 15.0f;
	private float startTime;
	private float journeyLength ;
	public Transform target;
	public float smooth = 5.0f;
	public float fracJourney ;
	public bool NEXT = false;
	public bool PREV = false ;
	public float distCovered;
	/// <summary>
	/// Position of the marker the camera last arrived at; each leg's start and end are chosen by
	/// comparing it with the marker positions, so it must equal one of them exactly.
	/// </summary>
	public Vector3 currMark;
	public TextMesh t;
	private GUIStyle currentStyle ;
	public GUIText guiTex;
	public float percentageLoaded;
	/// <summary>
	/// Built from the screen size at construction, so it does not follow later resolution changes.
	/// </summary>
	public Rect texRect = new Rect (Screen.width*7/10,Screen.height*2.5f/10,Screen.width * 2/10,Screen.height * 1/10);
	public int i=3;
	public GUIText text22;
	public Texture nTex;
	public Texture dTex;
	/// <summary>
	/// True while the terrain choice buttons are shown; false once a terrain is picked and the
	/// PREV, NEXT and Play buttons appear.
	/// </summary>
	private bool initLoad = true;
	/// <summary>
	/// 1 after Hilly Terrain, 2 after Inside City; it selects which pair of levels Play loads.
	/// </summary>
	private int option;
	public int carNUm;
	public GameObject car1;
	public GameObject car2;
	public GameObject car3;
	public GameObject[] cars;
	public Vector3 showPos = new Vector3(0,-1,17);
	public Vector3 outPos = new Vector3(1000,1000,1000);
	/// <summary>
	/// The playClicked flags make Update show the remaining percentage for one level; the loadNow
	/// flags make Update call LoadLevel for it every frame until the scene changes.
	/// </summary>
	private bool playClicked4=false;
	private bool playClicked5=false;
	private bool playClicked6=false;
	private bool playClicked7=false;
	private bool loadNow4=false;
	private bool loadNow5=false;
	private bool loadNow6=false;
	private bool loadNow7=false;
	public gamecontroller script;
	public int per;
	public void Start () {
		// Sets the first leg's origin; if this is not a marker position, no branch in Update
		// matches and neither button moves the camera.
		currMark = startMarker.position;
	}
	public void Update () {
		if (NEXT) {
			if (currMark == startMarker.position) {
				journeyLength = Vector3.Distance (startMarker.position, secMarker.position);
			// Time elapsed since the button press, times speed, over the leg length gives the
			// fraction travelled. With speed 15 and a 30-unit leg, the fraction reaches 1 after 2
			// seconds. Lerp clamps it there, so the position lands exactly on the marker.
			distCovered = (Time.time - startTime) * speed;
			fracJourney = distCovered / journeyLength;
				transform.position = Vector3.Lerp (startMarker.position, secMarker.position, fracJourney);
			// Arrival is tested on Camera.main rather than this transform, so the leg only ends
			// when the main camera itself reaches the marker; until then NEXT stays true and
			// further presses are ignored.
			if(Camera.main.transform.position==secMarker.position){
				currMark = secMarker.position;
				NEXT= false;
				Debug.Log(" NEXT "+NEXT);
			}
		} else if (currMark == secMarker.position) {
				journeyLength = Vector3.Distance (secMarker.position, ThirdMarker.position);
			distCovered = (Time.time - startTime) * speed;
			fracJourney = distCovered / journeyLength;
				transform.position = Vector3.Lerp (secMarker.position, ThirdMarker.position, fracJourney);
			if(Camera.main.transform.position==ThirdMarker.position){
				currMark = ThirdMarker.position;
				NEXT= false;
			}		
		} else if (currMark == ThirdMarker.position) {
				journeyLength = Vector3.Distance (ThirdMarker.position, FourthMarker.position);
			distCovered = (Time.time - startTime) * speed;
			fracJourney = distCovered / journeyLength;
				transform.position = Vector3.Lerp (ThirdMarker.position, FourthMarker.position, fracJourney);
			if(Camera.main.transform.position==FourthMarker.position){
				currMark = FourthMarker.position;
				NEXT= false;
			}		
		} else if (currMark == FourthMarker.position) {
				// From the fourth marker NEXT wraps back to the start marker, closing the loop of
				// four.
				journeyLength = Vector3.Distance (FourthMarker.position, startMarker.position);
			distCovered = (Time.time - startTime) * speed;
			fracJourney = distCovered / journeyLength;
				transform.position = Vector3.Lerp (FourthMarker.position, startMarker.position, fracJourney);
			if(Camera.main.transform.position==startMarker.position){
				currMark = startMarker.position;
				NEXT= false;
			}
	}
	}
		if (PREV) {
			Debug.Log(" 1p "+currMark+ " 2p "+startMarker.position);
			// At the start marker there is no earlier marker, so PREV stays set with nothing to
			// do; OnGUI hides the PREV button there.
			if (currMark == startMarker.position) {
				
			} else if (currMark == secMarker.position) {
				journeyLength = Vector3.Distance (secMarker.position, startMarker.position);
				distCovered = (Time.time - startTime) * speed;
				fracJourney = distCovered / journeyLength;
				transform.position = Vector3.Lerp (secMarker.position, startMarker.position, fracJourney);
				if(Camera.main.transform.position==startMarker.position){
					currMark = startMarker.position;
					PREV= false;
				}		
			} else if (currMark == ThirdMarker.position) {
				journeyLength = Vector3.Distance (ThirdMarker.position, secMarker.position);
				distCovered = (Time.time - startTime) * speed;
				fracJourney = distCovered / journeyLength;
				transform.position = Vector3.Lerp (ThirdMarker.position, secMarker.position, fracJourney);
				if(Camera.main.transform.position==secMarker.position){
					currMark = secMarker.position;
					PREV= false;
				}		
			} else if (currMark == FourthMarker.position) {
				journeyLength = Vector3.Distance (FourthMarker.position, ThirdMarker.position);
				distCovered = (Time.time - startTime) * speed;
				fracJourney = distCovered / journeyLength;
				transform.position = Vector3.Lerp (FourthMarker.position, ThirdMarker.position, fracJourney);
				if(Camera.main.transform.position==ThirdMarker.position){
					currMark = ThirdMarker.position;
					PREV= false;
				}		
			} 
	}
		if (playClicked4) {
			// A stream progress of 1 means the level is fully available, so the flag is set and
			// the text cleared before the load below.
			if (Application.GetStreamProgressForLevel (4) == 1) {
				loadNow4 = true;
				guiTex.text = string.Empty;
			} else {
				// Progress is shown as what remains. For example, 0.374 becomes 37.4, rounds to
				// 37, and reads "63 % remaining".
				percentageLoaded = Application.GetStreamProgressForLevel (4) * 100;
				per = Mathf.RoundToInt (percentageLoaded);
				guiTex.text = (100 - per).ToString () + " % remaining";
			}
		}
		if(loadNow4==true){
			Application.LoadLevel (4);
		}
		if (playClicked5) {
			if (Application.GetStreamProgressForLevel (5) == 1) {
				loadNow5 = true;
				guiTex.text = string.Empty;
			} else {
				percentageLoaded = Application.GetStreamProgressForLevel (5) * 100;
				per = Mathf.RoundToInt (percentageLoaded);
				guiTex.text = (100 - per).ToString () + " % remaining";
			}
		}
		if(loadNow5==true){
			Application.LoadLevel (5);
		}
		if (playClicked6) {
			if (Application.GetStreamProgressForLevel (6) == 1) {
				loadNow6 = true;
				guiTex.text = string.Empty;
				Debug.Log(" lev cit 1 ");
			} else {
				percentageLoaded = Application.GetStreamProgressForLevel (6) * 100;
				per = Mathf.RoundToInt (percentageLoaded);
				guiTex.text = (100 - per).ToString () + " % remaining";
			}
		}
		if(loadNow6==true){
			Application.LoadLevel (6);
		}
		if (playClicked7) {
			if (Application.GetStreamProgressForLevel (7) == 1) {
				loadNow7 = true;
				guiTex.text = string.Empty;
				Debug.Log(" lev cit 2 ");
			} else {
				percentageLoaded = Application.GetStreamProgressForLevel (7) * 100;
				per = Mathf.RoundToInt (percentageLoaded);
				guiTex.text = (100 - per).ToString () + " % remaining";
			}
		}
		if(loadNow7==true){
			Application.LoadLevel (7);
		}
	}
		public void OnGUI () {
			if (!initLoad) {
				if (currMark != startMarker.position) {
					// Button rectangles are fractions of the screen, here a tenth of the width in
					// from the left and nine tenths down.
					if (GUI.Button (new Rect (Screen.width * 1 / 10, Screen.height * 9 / 10, Screen.width / 10, Screen.height * 1.1f / 20), "PREV")) {
						// Presses during a move are ignored so startTime and the leg cannot change
						// mid-flight. Clearing the playClicked flags stops the progress text from
						// updating for a level the player moved away from.
						if (!NEXT && !PREV) {
							PREV = true;
							NEXT = false;
							playClicked4 = playClicked5 = playClicked6 = playClicked7 = false;
								// Restarting the clock makes the new leg's distCovered begin at
								// zero.
								startTime = Time.time;
						}
					}
				}
				if (GUI.Button (new Rect (Screen.width * 8 / 10, Screen.height * 9 / 10, Screen.width / 10, Screen.height * 1.1f / 20), "NEXT")) {
					if (!NEXT && !PREV) {
						NEXT = true;
						PREV = false;
						playClicked4 = playClicked5 = playClicked6 = playClicked7 = false;
							startTime = Time.time;
					}

				}
			}
				
				if (initLoad) {
					// Choosing either terrain ends the initial state; the PREV and NEXT block
					// above is drawn from the next OnGUI pass.
					if (GUI.Button (new Rect (Screen.width * 6.1f / 10, Screen.height * 1 / 10, Screen.width * 1.1f / 10, Screen.height * 0.7f / 10), "Hilly Terrain")) {
						initLoad = false;
						option = 1;

					}
					if (GUI.Button (new Rect ((Screen.width * 6.1f / 10), (Screen.height * 1.8f / 10), Screen.width * 1.1f / 10, Screen.height * 0.7f / 10), "Inside City")) {
						initLoad = false;
						option = 2;

					}
				} else if (!initLoad && option == 1) {
					if (GUI.Button (new Rect (Screen.width * 3.5f / 10, Screen.height * 9 / 10, Screen.width * 0.8f / 10, Screen.height * 0.8f / 10), "Back")) {
						initLoad = true;
						// Returning to the terrain choice also cancels any pending progress
						// display.
						playClicked4 = playClicked5 = playClicked6 = playClicked7 = false;
					}
					if (GUI.Button (new Rect (Screen.width * 5.8f / 10, Screen.height * 9 / 10, Screen.width * 0.8f / 10, Screen.height * 0.8f / 10), "Play")) {
						// Play acts only when the camera rests on the start or second marker with
						// no move in progress; at the third and fourth markers the button does
						// nothing.
						if (currMark == startMarker.position && !NEXT && !PREV) {
							playClicked4 = true;
							playClicked7 = false;
							playClicked6 = false;
							playClicked5 = false;
							// If the level is already streamed it loads at once here; otherwise
							// playClicked4 alone lets Update poll progress and load it later.
							if (Application.GetStreamProgressForLevel (4) == 1) {
								loadNow4 = true;
								loadNow6 = false;
								loadNow5 = false;
								loadNow7 = false;
								guiTex.text = string.Empty;
							} 
							if(loadNow4==true){
								Application.LoadLevel (4);
							}
						}
						if (currMark == secMarker.position && !NEXT && !PREV) {
							playClicked5 = true;
							playClicked7 = false;
							playClicked6 = false;
							playClicked4 = false;
							if (Application.GetStreamProgressForLevel (5) == 1) {
								loadNow5 = true;
								loadNow6 = false;
								loadNow4 = false;
								loadNow7 = false;
								guiTex.text = string.Empty;
							} 
							if(loadNow5==true){
								Application.LoadLevel (5);
							}
						}

					} 
				}
				if (!initLoad && option == 2) {
					if (GUI.Button (new Rect (Screen.width * 5.8f / 10, Screen.height * 9 / 10, Screen.width * 0.8f / 10, Screen.height * 0.8f / 10), "Play")) {
					Debug.Log(" play  ");
						// Inside City maps the start marker to level 6 and the second marker to
						// level 7, mirroring the Hilly Terrain branch.
						if (currMark == startMarker.position && !NEXT && !PREV) {
							playClicked6 = true;
							playClicked7 = false;
							playClicked4 = false;
							playClicked5 = false;
							if (Application.GetStreamProgressForLevel (6) == 1) {
								loadNow6 = true;
								loadNow4 = false;
								loadNow5 = false;
								loadNow7 = false;
								guiTex.text = string.Empty;
							} 
							Debug.Log(" play 2 1 ");
							if(loadNow6==true){
								Application.LoadLevel (6);
							}
						}
						if (currMark == secMarker.position && !NEXT && !PREV) {
							playClicked7 = true;
							playClicked5 = false;
							playClicked6 = false;
							playClicked4 = false;
							if (Application.GetStreamProgressForLevel (7) == 1) {
								loadNow7 = true;
								loadNow6 = false;
								loadNow4 = false;
								loadNow5 = false;
								guiTex.text = string.Empty;
							} 
							Debug.Log(" play 2 2 ");
							if(loadNow7==true){
								Application.LoadLevel (7);
							}
						}

					}
					if (GUI.Button (new Rect (Screen.width * 3.5f / 10, Screen.height * 9 / 10, Screen.width * 0.8f / 10, Screen.height * 0.8f / 10), "Back")) {
						initLoad = true;
						playClicked4 = playClicked5 = playClicked6 = playClicked7 = false;
					}
				}
			}
		}
