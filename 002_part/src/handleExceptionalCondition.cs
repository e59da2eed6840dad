/*
 * Counts, for each collision, the contact points that belong to the four wheel colliders. Once one
 * floor collision shows four wheel contacts, onceOnGround stays set. After that, any collision
 * with fewer than four lifts the object to height 120. The counter is cleared after every
 * collision.
 */
using UnityEngine;

[System.Serializable]
public class handleExceptionalCondition : MonoBehaviour {

	public float rTimer;
	public float rTime;
	public Transform fl,fr,rl,rr;
	public int countWheels;
	public bool onceOnGround = false;
	public GameObject floor;
	public GameObject colli1;

	public handleExceptionalCondition(){
		rTime = 3f;
	}

	public virtual void Start () {
	
	}
	

	public virtual void Update () {
	
	}

	public virtual void OnCollisionEnter(Collision colli){
		colli1 = colli.gameObject;
		if (colli.gameObject.name == floor.name) {
			// Contact points are counted rather than distinct wheels, so one wheel touching at two
			// points adds 2.
			foreach (ContactPoint contact in colli.contacts) {
				if (contact.thisCollider.transform.name == fl.name) {
					countWheels += 1;
					Debug.Log ("first p");
				}
					
				if (contact.thisCollider.transform == fr)
					countWheels += 1;

				if (contact.thisCollider.transform == rl)
					countWheels += 1;

				if (contact.thisCollider.transform == rr)
					countWheels += 1;
			}

			if (countWheels == 4)
				onceOnGround = true;
		}

		if (colli.gameObject.name != floor.name) {

			foreach (ContactPoint contact in colli.contacts) {
				if (contact.thisCollider.transform == fl)
					countWheels += 1;

				if (contact.thisCollider.transform == fr)
					countWheels += 1;

				if (contact.thisCollider.transform == rl)
					countWheels += 1;

				if (contact.thisCollider.transform == rr)
					countWheels += 1;


			}
		}
		// This applies to floor and non-floor collisions alike, including those with no wheel
		// contact.
		if (countWheels < 4 && onceOnGround) {
			Vector3 pos = transform.position;
			pos.y = 120;
			transform.position = pos;
		}

		countWheels = 0;

			
	}


	public virtual void Main() {
	}
}
