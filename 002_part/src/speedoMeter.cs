/*
 * Stretches a GUI texture's height with this body's speed. The height starts from the meter's
 * height recorded in Start, and the meter is left unchanged in frames where vertical input is
 * negative.
 */
using UnityEngine;

[System.Serializable]

public class speedoMeter : MonoBehaviour {

	public GameObject meter;
	public Texture2D tex;

	public Rigidbody r;
	public Transform t;

	public float s;
	public float initScale;
	public float temp;


	public virtual void Start() {
		
		r = gameObject.rigidbody;
		t = transform;
		initScale = meter.guiTexture.pixelInset.height;
	
	}

	public virtual void Update() {

	
	if(Input.GetAxis("Vertical")<0){
			
	}
			else updateSpeedomet();
	
		

	}


	public virtual void updateSpeedomet() {

		s = Mathf.Sqrt(r.velocity.sqrMagnitude);

		Rect temprect = meter.guiTexture.pixelInset;
		// Height grows by speed divided by 0.65: at speed 13 it is initScale plus 20, and at rest
		// it is back to initScale.
		temprect.height =initScale+ s/.65f;

		meter.guiTexture.pixelInset = temprect;

		temp = meter.guiTexture.pixelInset.height;
	}
}
