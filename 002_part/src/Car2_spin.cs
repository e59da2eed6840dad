/*
 * Spins the object about its local up axis at speed degrees per second.
 */
using UnityEngine;

[System.Serializable]
 public class car2_spin : MonoBehaviour {

	 public float speed=10; //Vehicle's spin speed

 public void  Start () {
}

 public void  Update () {
	transform.Rotate(Vector3.up, speed * Time.deltaTime);
}

}
