/*
 * Holds a skid smoke object and a depth value; Start, Update and SkidMesh have empty bodies.
 */
using UnityEngine;

[System.Serializable]

public class smok : MonoBehaviour {

	public GameObject skidSmoke;
	public float smokeDepth=0.4f;

	public virtual void  Start (){
	}
		
	public virtual void  Update (){
	}

	public virtual void  SkidMesh (){
	}
}
