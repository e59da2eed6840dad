/*
 * Runs a brick-breaker ball. Trigger hits remove bricks and add score. Leaving the layer-19
 * trigger costs a life. A repeating timer speeds up the ball and tells the back wall to spawn more
 * tiles. Start builds the timer text and the continue prompt and caches the paddle's scale and
 * position. Update counts time and handles resuming by touch, while LateUpdate applies timer
 * events, bonus lives and paddle scaling. Scores are saved to PlayerPrefs when the component is
 * disabled.
 */
using UnityEngine;
using System.Collections;

public class tiles : MonoBehaviour {

	/// <summary>
	/// The display shows lives minus one, so the default of 3 reads as two lives left.
	/// </summary>
	public int lives = 3;
	public int score;
	public GameObject ScoreText , LivesText;
	public float Speed;
	public Vector3 initpos;
	public GameObject racket;
	public Vector3 spScale;
	public GameObject gamecont;
	public int highScore;
	/// <summary>
	/// These PlayerPrefs keys are read in Start and written in OnDisable.
	/// </summary>
	private string highScoreKey = "HighScore";
	private string lastgamescoreKey = "LastGameScore";
	private string beatbest = "beatbestt";
	public float czInit;
	public int totaltiles;
	public GameObject tilesparent;
	public GameObject QuadObject;
	public GameObject conti,BackWallObject;
	public bool oneshotB;
	public AudioSource Speaker;
	private AudioClip hitClip;
	public GameObject PlaceholderObject;
	public bool spawnnewtiles, timrover;
	private GameObject oo;
	public GameObject TiltControlObject;
	public float TimerLimit;
	public bool UseTouchControl;
	public GameObject TimerText;
	public int howmanylayers;
	public GameObject Paddle;
	public float multiply;
	/// <summary>
	/// This factor multiplies Speed and the ball's velocity each time the timer runs out.
	/// </summary>
	public float multiplyInit;
	public Transform thisT;
	public bool tplayer;
	public float spScalex;
	public float spScaley;


	// Use this for initialization
	void Start () {

		UseTouchControl = false;
		tplayer = true;
		czInit = Speed;
		tapped = true;
		thisT = this.transform;
		howmanylayers = 0;
		multiply = 1.03f;
		multiplyInit = multiply;
		// The speaker's assigned clip is cached so brick hits can play it as a one-shot.
		hitClip = Speaker.clip;
		TimeLimit = 20;
		timr = 0;
		spScalex = Paddle.transform.localScale.x;
		highScore = PlayerPrefs.GetInt(highScoreKey , 0);
		pausegameplay = new GameObject("aaaa");
		LivesText.guiText.text = "Lives "+(lives-1);
		TimerText = new GameObject("tmrr");
		TimerText.AddComponent<GUIText>();
		TimerText.guiText.fontSize = 40;
		TimerText.guiText.anchor = TextAnchor.MiddleCenter;
		TimerText.guiText.alignment = TextAlignment.Center;
		TimerText.layer = 18;
		initpos = transform.position;
		totaltiles = 0;
		// Bonus lives come at 25 points and then every 45 more, at 25, 70, 115 and so on.
		nextLifeScore = 25;
		lifeScoreStep = 45;
		gamecont = GameObject.Find("gamecontrollerobject");
		TimerText.transform.position = new Vector3(0.5f,0.85f,0);
		PaddleX= Paddle.transform.position.x;
		SavedVelocity = GetComponent<Rigidbody>().velocity;
		// Only children of tilesparent on layer 9, the brick layer, are counted.
		foreach (Transform t in tilesparent.transform) {
			if(t.gameObject.layer == 9)
				totaltiles ++;
		}
		racketObject = GameObject.Find("hitt");
		pausegameplay.transform.parent = Camera.main.transform;
		pausegameplay.transform.localPosition = new Vector3(0.5f,199f,5f);
		pausegameplay.AddComponent<GUIText>();
		pausegameplay.guiText.fontSize = 41;
		pausegameplay.guiText.text = "Life Lost, Continue";
		pausegameplay.guiText.anchor = TextAnchor.MiddleCenter;
		pausegameplay.guiText.alignment = TextAlignment.Center;

		iooi = 0;

	}
	
	// Update is called once per frame
	void Update () {
		// The timer advances only while play isn't paused after a lost life. The text counts down,
		// so timr 3.4 with a limit of 20 shows 16.
		if(!gamepaused)
		{timr+=Time.deltaTime;
		TimerText.guiText.text = Mathf.FloorToInt(TimeLimit-timr).ToString();}
		// tplayer stays true until the first touch or F key press. That input sets the time scale
		// back to 1, which undoes the freeze LateUpdate can apply.
		if(tplayer)
		{
			if(Input.touchCount>0)
			{
				tplayer = false;
				Time.timeScale = 1;
			}
			else if(Input.GetKey("f"))
			{
				tplayer = false;
				Time.timeScale = 1;
			}
			
		}





		// Only a touch in the left 72% of the screen resumes play. It re-enables the active
		// control scheme and the racket controller, then moves the prompt away.
		if (Input.touchCount>0 && AwaitingResume) {				
			Time.timeScale = 1;
			if(Input.GetTouch(0).position.x < Screen.width * 0.72)
			{
				AwaitingResume = false;
				if(UseTouchControl)
					racketObject.GetComponent<Touch>().enabled = true;
				else
					TiltControlObject.GetComponent<TiltControl>().enabled = true;
				gamepaused = false;
				racketObject.GetComponent<RacketController>().enabled = true;
				pausegameplay.transform.position = new Vector3(0,1000,10);

			}
		}		
	}



	void OnTriggerEnter(Collider co) {

		hitLayer = co.gameObject.layer;
		Vector3 velocity = GetComponent<Rigidbody>().velocity;
		// On a layer-9 brick, the ball's z velocity flips. The brick is moved far away and put on
		// layer 21 so it can't count as a brick again.
		if(hitLayer == 9)
		{
		velocity.z = -velocity.z;
		GetComponent<Rigidbody>().velocity = velocity;
		Speaker.PlayOneShot(hitClip);
		co.gameObject.transform.position = new Vector3(100000,100000,100000);
		co.gameObject.layer = 21;
		score += 1;
		// GetComponentsInChildren includes BackWallObject's own transform at index 0, hence the +1
		// in the index. Children are walked in rows of 16.
		first = BackWallObject.GetComponentsInChildren<Transform>();
		BrickRows = Mathf.FloorToInt(first.Length/16);
		for (int j = 0; j < BrickRows; j++) 
		{
			for (int k = 0; k < 16; k++) 
			{
				int x = j*16+k+1;
				if(first[x].gameObject.layer == 21)
				{iooi+=1;
				Debug.Log(iooi);
					if(iooi==16){score+=10;iooi = 0;}
					first[x].gameObject.layer = 9;
				}
			}
		}
				
		                           }
		// The score text and the controller's scoreLast update on every trigger entry, not only on
		// brick hits.
		ScoreText.guiText.text = "Score: " + score;
		if(gamecont != null) {
			gamecont.GetComponent<gamecontrollerrobj>().scoreLast = score;

		}
	}

	void OnTriggerExit(Collider co){
		hitLayer = co.gameObject.layer;
		// Leaving a layer-19 trigger costs a life, and lives never drop below zero.
		if(hitLayer == 19)
		{
			gamepaused = true;
			
			if (lives>0)
			{
				lives = lives -1;
			}
			// At zero lives, EndGame loads the next scene after 4 seconds. Otherwise the prompt
			// shows and the ball resets to its start after 2 seconds.
			if(lives==0){
				LivesText.transform.position = new Vector3(0.5f,0.93f,0);
				LivesText.guiText.fontSize = 35;
				LivesText.guiText.text = "You have lost all lives";
				LivesText.layer = 0;
				StartCoroutine(EndGame());
			}

			else
			{
				LivesText.guiText.text = "Lives Left: " + (lives-1);
				askToContinue();
				StartCoroutine(ResetBall());
			}
		}
	}

	void OnCollisionEnter(Collision co)
	{
		int layer = co.collider.gameObject.layer;
		// Hitting a layer-20 collider stops the ball dead.
		if(layer==20)
		{
			GetComponent<Rigidbody>().velocity = new Vector3 (0,0,0);
		}
	}

	/// <summary>
	/// This disables the racket controls and shows the prompt, and Update reverses both on a valid
	/// touch.
	/// </summary>
	void askToContinue()
	{
		AwaitingResume = true;
		if(UseTouchControl)
			racketObject.GetComponent<Touch>().enabled = false;
		else
			TiltControlObject.GetComponent<TiltControl>().enabled = false;
		racketObject.GetComponent<RacketController>().enabled = false;
		pausegameplay.transform.localPosition = new Vector3(0.5f,-19.67f,10);
	}

	void LateUpdate()
	{
		if (score >= nextLifeScore)
			Life();
		// Each time timr reaches TimeLimit (20 s), it resets. If no input has come yet and the
		// level is over 40 s old, time freezes. The back wall spawns new tiles.
		if(timr >= TimeLimit)
		{
			oneshotB = !oneshotB;
			timr = 0;
			if(tplayer && Time.timeSinceLevelLoad > 40)
			Time.timeScale = 0;
			BackWallObject.GetComponent<backwall>().onetime = false;
			howmanylayers +=1;
			BackWallObject.GetComponent<backwall>().SendMessage("spawnNewTiles");
			// While Speed is below 42, the factor drops by 0.001 per event until it is no longer
			// above 1.01. For example, Speed 20 times 1.029 gives 20.58. The velocity scales the
			// same way, and the racket receives the new Speed.
			if(Speed < 42)
			{
				if(multiplyInit>1.01f)
					multiplyInit = multiplyInit - 0.001f;
				Speed = multiplyInit*Speed;
				SavedVelocity = GetComponent<Rigidbody>().velocity;
				SavedVelocity *=multiplyInit;
				GetComponent<Rigidbody>().velocity = SavedVelocity;
			}
			racket.GetComponent<RacketController>().cz2 = Speed;
			racket.GetComponent<RacketController>().cz = Speed;
		}
		// The paddle grows with the ball's local x, using x/125 clamped to between -18% and +43%
		// of its start scale. With scale 1, x 25 gives 1.2 and x 100 clamps to 1.43. The paddle
		// keeps its x and follows the ball's y and z.
		float grow = Mathf.Clamp(thisT.localPosition.x / 125,-spScalex * 0.18f,spScalex * 0.43f);
		Paddle.transform.localScale = new Vector3(spScalex + grow,spScalex + grow,spScalex);
		Paddle.transform.position = new Vector3(PaddleX,transform.position.y,transform.position.z);
	}

	void Life()
	{
		lives += 1;
		LivesText.guiText.text = "Lives Left: " + (lives-1);
		nextLifeScore +=lifeScoreStep;
	}
	IEnumerator EndGame() {
		yield return new WaitForSeconds(4);
		Destroy( GameObject.Find("hitt"));
		Application.LoadLevel(Application.loadedLevel + 1);
	}
	IEnumerator ResetBall() {
		yield return new WaitForSeconds(2);
			transform.position = initpos;
			GetComponent<Rigidbody>().velocity = Vector3.zero;
			GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
	}
	IEnumerator ReplayLevel() {
		yield return new WaitForSeconds(4);
		Application.LoadLevel(Application.loadedLevel);
	}

	public float PaddleX;
	public Vector3 SavedVelocity,vv2Init;
	public bool tapped;
	public Transform[] first;
	public int iooi;
	public int BrickRows;
	int hitLayer;
	public bool AwaitingResume;
	public float timr,TimeLimit;
	public bool lifeI;
	public bool gamepaused;
	private GameObject pausegameplay;
	private GameObject racketObject;
	int nextLifeScore,lifeScoreStep;

	void OnDisable()
	{
		// The high score is replaced only when strictly beaten, and the beat-best flag is set to 1
		// or 0. The last score is always saved.
		if (score > highScore) {
				PlayerPrefs.SetInt (highScoreKey, score);
				PlayerPrefs.Save ();
				PlayerPrefs.SetInt(beatbest,1);
				PlayerPrefs.Save();
		} else {
			PlayerPrefs.SetInt(beatbest,0);
			PlayerPrefs.Save();
		}
		
		PlayerPrefs.SetInt (lastgamescoreKey, score);
		PlayerPrefs.Save ();
	}
}
