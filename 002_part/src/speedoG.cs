/*
 * Stores a target object reference; Start and Update have empty bodies.
 */
using UnityEngine;

[System.Serializable]

public class speedoG : MonoBehaviour {
	
	public GameObject target;


	public virtual void  Start (){
	}
		
	public virtual void  Update (){
	}
}
