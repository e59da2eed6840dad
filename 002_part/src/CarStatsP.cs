/*
 * Tracks the player's car through the race. Update advances lap counting each frame, measures the
 * angle to the active milestone, and restores normal time scale after a slow-motion spell. Laps
 * are counted when the car passes the end milestone, and each new lap raises one of three markers.
 * On the final lap a coroutine compares the opponents' lap counters to decide the result text. It
 * then shows the player's time, stores it and the level in persistj, and finally asks persistj to
 * show times.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class CarStatsP :  MonoBehaviour{
	public milestoneScript activeM;
	public waP activeWap;
	public int lapp;
	public CarStats_c3 compCar1;
	public int awpc1;
	public CarStats compCar2;
	public int awpc2;
	public carStatsS compCar3;
	public int awpc3;
	public CarStatsD compCar22;
	public int awpc4;
	public sport2stats compCar4;
	public Carstats45 compCar45;
	public int awpc5;
	public Car xx;
	float speed;
	float speedS;
	GameObject booster1;
	float tim=5;
	float timr;
	public float amAngle;
	public int lapsSel=3;
	public starrt lP;
	public GameObject myPos;
	public GameObject position;
	public float rT;
	public float rTt=0.03f;
	public GameObject tt;
	public bool timSlow=false;
	public GameObject x;
	public GameObject countDobj;
	public float startTime;
	public GameObject dontdestroy;
	public CarCamera20junn xyz;
	public float car1Time;
	public float car2Time;
	public float car3Time;
	public float car4Time;
	public float car5Time;
	public float carPTime;
	public GameObject textSource;
	int po=1;
	public int publicLap;
	public GameObject xl1;
	public GameObject xl2;
	public GameObject xl3;
	float xl123y=0.13f;
	public void Awake () {
		booster1 = GameObject.Find("z373bstr1");
		position= GameObject.Find("position");
		// Clears the position text before any Start runs.
		position.guiText.text = string.Empty;
	}
	// Use this for initialization
	public void Start () {
		dontdestroy = GameObject.Find("dontdestroy");
		speed = xx.topSpeed;
		speedS = xx.topSpeedS;
		activeM = milestoneScript.StartMile;
		activeWap = waP.start.next;
		myPos = GameObject.Find ("positP");
		countDobj = GameObject.Find("CountD");
		x = new GameObject ("a");
		x.AddComponent (typeof(GUIText));
		// A GUIText position is in viewport units, so this places the new text just above the
		// screen centre.
		x.transform.position = new Vector3 (0.5f, 0.52f, 0.50f);
	}
		public void OnTriggerEnter (Collider triggerM)
		{
		}
	public void Update () {
		countLaps ();

		Vector3 targetDir =activeM.transform.position - transform.position;
		Vector3 forward = transform.forward;
		// AngleBetween returns radians, converted here to degrees: the angle between the car's
		// heading and the direction to the active milestone.
		amAngle = Vector3.AngleBetween(targetDir, forward);
		amAngle *= Mathf.Rad2Deg;
		if (timSlow) {
			// Time.deltaTime is scaled by timeScale, so the rTt threshold is counted in slowed
			// time before the scale is reset to 1.
			rT +=Time.deltaTime;
			if (rT >= rTt) {
				timSlow = false;
				Time.timeScale = 1;
				rT = 0;
			}
		}

	}
	public IEnumerator ReachedGoal ()
	{
		GameObject res = GameObject.Find ("finalResult");
		xx.chal = false;
		// An opponent that has reached lapsSel+1 on its counter is treated as having finished
		// before the player; any one such opponent means a loss.
		if (compCar2.laps >= lapsSel+1 || compCar3.lap >= lapsSel+1 || compCar22.lap >= lapsSel+1 || compCar4.lap >= lapsSel+1 || compCar45.lap >= lapsSel+1) {
			this.rigidbody.drag = 4.25f;
			res.guiText.text = "You Lost the race";
			RenderSettings.ambientLight = Color.black;
			GameObject camMain = GameObject.Find ("MainCamera");
			if (camMain) { //if not null, then there is a mainCamera object.
				camMain.SendMessage ("raceOver");
			}
			yield return new WaitForSeconds(1.25f);

			// If all five opponents have finished, the player is last.
			if (compCar2.laps >= lapsSel+1 && compCar3.lap >= lapsSel+1 && compCar22.lap >= lapsSel+1 && compCar4.lap >= lapsSel+1 && compCar45.lap >= lapsSel+1) {
				res.guiText.text = "You are last.";

				}
			else {
				res.guiText.text = "You are not last though";
			}

		} else {
			RenderSettings.ambientLight = Color.gray;
			res.guiText.text = "You Won!";
			this.rigidbody.drag = 2;
		}
		yield return new WaitForSeconds(2.95f);
		GameObject timeText = new GameObject ("axzz");
		timeText.transform.position = new Vector3 (0.50f, 0.8f, 0.50f);
		timeText.AddComponent (typeof(GUIText));
		timeText.guiText.fontSize = 27;
		timeText.guiText.anchor = TextAnchor.MiddleCenter;
		timeText.guiText.alignment = TextAlignment.Center;
		// Uses the same whole-second formula as the opponents: seconds since level load minus the
		// race start time from starrt7wt.
		timeText.guiText.text = "Time taken by you " + Mathf.RoundToInt(Time.timeSinceLevelLoad - ((starrt7wt)countDobj.GetComponent(typeof(starrt7wt))).raceStrtTime) + " Seconds";
		persistj persist = (persistj)GameObject.Find ("dontdestroy").GetComponent(typeof(persistj));
		persist.carPTime = Mathf.RoundToInt(Time.timeSinceLevelLoad - ((starrt7wt)countDobj.GetComponent(typeof(starrt7wt))).raceStrtTime);
		// The loaded level index is kept in persistj alongside the time.
		persist.lastLev = Application.loadedLevel;
		yield return new WaitForSeconds(5.75f);
		persist.SendMessage ("ShowTime");

		}
	public void myPosition ()
	{
	}
	public void countLaps()
	{
		// A milestone counts as passed when it is level with or ahead of the car while the next
		// milestone is level with or behind it.
		if (transform.InverseTransformPoint (activeM.transform.position).z >= 0 ) {
			if (transform.InverseTransformPoint (activeM.nextMileStone.transform.position).z <= 0) {
				if (transform.InverseTransformPoint(activeM.nextMileStone.transform.position).z <= Vector3.Distance (activeM.transform.position, activeM.nextMileStone.transform.position) / 7) {

					// Only passing the end milestone adds a lap. With lapsSel 3, the third such
					// pass starts ReachedGoal.
					if ((activeM ==milestoneScript.EndMile)) {
						lapp++;
						publicLap = lapp;
						if (lapp == 1) {
							if (xl1 != null) {
								// Each of the first three laps lifts its matching marker to height
								// 0.13, keeping its x and z.
								xl1.transform .position = new Vector3 (xl1.transform.position.x, xl123y, xl1.transform.position.z);
							}
						} else if (lapp == 2) {
							if (xl2 != null) { 
								xl2.transform .position = new Vector3 (xl2.transform.position.x, xl123y, xl2.transform.position.z);
							}
							} else if (lapp == 3) {
								if (xl3 != null) { 
									xl3.transform .position = new Vector3 (xl3.transform.position.x, xl123y, xl3.transform.position.z);
								}
									}

						if (lapp == lapsSel) {
							StartCoroutine (ReachedGoal ());
						}
					}
					// Moving on to the next milestone runs for every passed milestone, not only
					// the end one, so the car must meet milestones in chain order.
					activeM = activeM.nextMileStone;
				}
			}
		}
	}
}
