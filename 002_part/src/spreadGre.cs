/*
 * While g is held, each frame clones source at its own position with this object's rotation. It
 * scales the clone up, sets its pitch to 90 minus the old pitch plus 0.25, gives it a mass-3
 * gravity rigidbody and a box collider, and nudges it along this object's up axis.
 */
using UnityEngine;

[System.Serializable]
public class spreadGre : MonoBehaviour {

	public GameObject source;
	public bool fire;
	public int total;
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
		if(Input.GetKey("g")){
		GameObject clone = Instantiate(source) as GameObject;
		clone.transform.position = source.transform.position;
		clone.transform.localEulerAngles = transform.eulerAngles;
		var pitch  = clone.transform.localEulerAngles.x;
		
		
		// Scale uses the clone's starting scale: 1 becomes 40.5 in x and z and 50 in y.
		Vector3 baseScale = clone.transform.localScale;
		var n = clone.transform.localScale;
		n.x =  baseScale.x * 40.5f;
		clone.transform.localScale =  n;
		
		n = clone.transform.localScale;
		n.y =  baseScale.y *50;
		clone.transform.localScale =  n;
		
		n = clone.transform.localScale;
		n.z =  baseScale.z*40.5f;
		clone.transform.localScale =  n;
		
		n = clone.transform.localEulerAngles;
		n.x =  (90-pitch) +0.25f;
		clone.transform.localEulerAngles =  n;
		clone.rigidbody.mass = 3;
		clone.rigidbody.drag = 0;
		clone.rigidbody.useGravity = true;
		clone.AddComponent("BoxCollider");
		clone.renderer.active = true;
		clone.transform.Translate(transform.up *  20 * Time.deltaTime);
		// total drops by one per clone, stops at zero, and gains two on each trigger entry;
		// cloning does not depend on it.
		if(total>0)total -=1;
		}
	
	}
	
	public void OnTriggerEnter(Collider col){
	total = total + 2;
	}
	
	public void Main () {
		fire = false;
	}
}
