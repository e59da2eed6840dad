/*
 * Adds its own AudioSource at start that loops the assigned clip at near-zero volume, and restarts
 * playback in any frame where it has stopped.
 */
using UnityEngine;

[System.Serializable]

public class sou : MonoBehaviour {

	public AudioClip clp;
	AudioSource clpSource;
	float volClp;
	
	public virtual void  Start () {
		clpSource = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		volClp = 0.0000000099f;
		clpSource.loop = true;
		clpSource.clip = clp;
		clpSource.volume = volClp;
	
	}
	
	public virtual void  Update () {

		
		if (!clpSource.isPlaying) clpSource.Play();
	
	}
}
