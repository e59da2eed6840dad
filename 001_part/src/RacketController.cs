using UnityEngine;

/// <summary>
/// On the racket ("hitt"): sends the ball back toward the bricks at cz when it hits the racket, and
/// serves a ball at rest at cz2. tiles turns it off while paused and sets cz and cz2 each wave.
/// </summary>
public class RacketController : MonoBehaviour {

	public GameObject ball;
	public float cz;
	public float cz2;

	void Update () {
		Vector3 v = ball.rigidbody.velocity;
		if(v == Vector3.zero) {
			v.z = cz2;
			ball.rigidbody.velocity = v;
		}
	}

	void OnTriggerEnter (Collider co) {
		if(enabled && co.gameObject == ball) {
			Vector3 v = ball.rigidbody.velocity;
			v.z = cz;
			ball.rigidbody.velocity = v;
		}
	}
}
