using UnityEngine;

/// <summary>
/// The race camera on "MainCamera". The countdown sets applyscript, then tar1, tar2 and tar3: the
/// camera comes from where it stood to its place behind and above the target car, a third of the
/// way after tar1, two thirds after tar2, and follows it from tar3. raceOver stops the following.
/// </summary>
[System.Serializable]
public class CarCamera20junn : MonoBehaviour
{
	public Transform target;
	public float distance = 8;
	public float height = 3;
	public bool applyscript;
	public bool tar1;
	public bool tar2;
	public bool tar3;
	private bool over;
	private bool placed;
	private Vector3 startPos;

	public virtual void LateUpdate()
	{
		if (!applyscript || over)
			return;
		if (!placed)
		{
			startPos = transform.position;
			placed = true;
		}
		Vector3 behind = target.position - target.forward * distance + Vector3.up * height;
		float share = tar3 ? 1 : (tar2 ? 2f / 3 : (tar1 ? 1f / 3 : 0));
		transform.position = Vector3.Lerp(startPos, behind, share);
		transform.LookAt(target);
	}

	public virtual void raceOver()
	{
		over = true;
	}
}
