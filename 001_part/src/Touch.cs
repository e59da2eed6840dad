using UnityEngine;

/// <summary>
/// On the racket ("hitt"), used instead of TiltControl when tiles' UseTouchControl is set: the
/// racket goes sideways to the touch's place across the screen, from minX at the left edge to maxX
/// at the right. tiles turns it off while paused.
/// </summary>
public class Touch : MonoBehaviour {

	public float minX = -10;
	public float maxX = 10;

	void Update () {
		if(Input.touchCount > 0) {
			Vector3 p = transform.position;
			p.x = minX + (maxX - minX) * Input.GetTouch(0).position.x / Screen.width;
			transform.position = p;
		}
	}
}
