/*
 * Exposes a static timeTaken value shared by all instances; Start and Update have empty bodies.
 */
using UnityEngine;

[System.Serializable]

public class speedometerPS : MonoBehaviour {

	public static float timeTaken;

	public virtual void  Start (){
	}
		
	public virtual void  Update (){
	}
}
