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
		// Spawns one clone on every frame that "g" is held.
		if(Input.GetKey("g")){
		Vector3 tempV;
		tempV = source.transform.position;
		GameObject clone = null;
		clone = Instantiate(source) as GameObject;
		clone.transform.position = source.transform.position;
		clone.transform.localEulerAngles = transform.eulerAngles;
		var yTemp  = clone.transform.localEulerAngles.x;
		
		
		Vector3 nmu;
		nmu = clone.transform.localScale;
		// The clone is scaled about 40.5 by 50 by 40.5 times the source's scale.
		var zonTemp=nmu.x * 40.5f;
		var n = clone.transform.localScale;
		n.x =  zonTemp;
		clone.transform.localScale =  n;
		
		zonTemp = nmu.y *50;
		n = clone.transform.localScale;
		n.y =  zonTemp;
		clone.transform.localScale =  n;
		
		zonTemp = nmu.z*40.5f;
		n = clone.transform.localScale;
		n.z =  zonTemp;
		clone.transform.localScale =  n;
		
		// Tilts the clone to 90 minus the source's x angle, plus 0.25 degrees.
		zonTemp = (90-yTemp) +0.25f;
		n = clone.transform.localEulerAngles;
		n.x =  zonTemp;
		clone.transform.localEulerAngles =  n;
		clone.rigidbody.mass = 3;
		clone.rigidbody.drag = 0;
		clone.rigidbody.useGravity = true;
		clone.AddComponent("BoxCollider");
		clone.renderer.active = true;
		clone.transform.Translate(transform.up *  20 * Time.deltaTime);
		// total drops once per spawn but never below zero. Spawning itself does not depend on
		// total.
		if(total>0)total -=1;
		}
	
	}
	
	public void OnTriggerEnter(Collider col){
	// Each trigger entry adds 2, including repeats from the same collider.
	total = total + 2;
	}
	
	public void Main () {
		fire = false;
	}
}
