using UnityEngine;

/// <summary>
/// The player's car ("catamount"). It drives from the axes once the countdown sets starrt, until
/// the finish clears chal: Vertical pushes it forward or back, Horizontal turns it about its up
/// axis.
/// </summary>
[System.Serializable]
public class Car : MonoBehaviour
{
	public float topSpeed = 130;
	// The limit while turning.
	public float topSpeedS = 100;
	public bool starrt;
	public bool chal = true;
	public float velo;
	public float enginePower = 20;
	public float turnSpeed = 60;

	public virtual void FixedUpdate()
	{
		velo = rigidbody.velocity.magnitude;
		if (!starrt || !chal)
			return;
		float steer = Input.GetAxis("Horizontal");
		float limit = steer != 0 ? topSpeedS : topSpeed;
		if (velo < limit)
			rigidbody.AddRelativeForce(0, 0, Input.GetAxis("Vertical") * enginePower * rigidbody.mass);
		transform.Rotate(0, steer * turnSpeed * Time.deltaTime, 0);
	}
}
