using UnityEngine;

/// <summary>
/// tiles' BackWallObject: its children are the bricks, read in rows of 16. At each wave tiles
/// clears onetime and sends spawnNewTiles, which adds one row of 16 copies of brick on layer 9.
/// </summary>
public class backwall : MonoBehaviour {

	public GameObject brick;
	public bool onetime;
	// Distance between two bricks of a row, along x from the brick's place.
	public float gap = 1.1f;

	void spawnNewTiles () {
		// Once per wave: a second call does nothing until tiles clears onetime.
		if(onetime)
			return;
		onetime = true;
		for (int k = 0; k < 16; k++) {
			GameObject b = (GameObject)Instantiate(brick, brick.transform.position + Vector3.right * gap * k, brick.transform.rotation);
			b.layer = 9;
			b.transform.parent = transform;
		}
	}
}
