using UnityEngine;
[System.Serializable]
public class carShowSc : MonoBehaviour {
	
	
	public float rot=0;
	
	private float rotA;
	
	private float timer;
	private float timeStop = 5.55f;
	// Use this for initialization
	void Awake () {
		rotA = rot;
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
	
		// Spins the car only during the first 5.55 s after loading, then it coasts under its own
		// drag.
		if(!(timer >= timeStop)){
			
			rigidbody.AddRelativeTorque(0, 0,this.rot);
		}
		
		
		
	}
}
