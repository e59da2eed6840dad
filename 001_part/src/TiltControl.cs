using UnityEngine;

/// <summary>
/// Moves the racket sideways by the device's tilt; tiles turns it off while paused.
/// </summary>
public class TiltControl : MonoBehaviour {

	public GameObject racket;
	public float speed = 20;

	void Update () {
		racket.transform.Translate(Input.acceleration.x * speed * Time.deltaTime, 0, 0);
	}
}
