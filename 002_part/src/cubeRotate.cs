using UnityEngine;

[System.Serializable]
public class cubeRotate:MonoBehaviour{

    public float rot;

	// Update is called once per frame
	public void Update () {

        // Compares the quaternion's y component, which lies between -1 and 1, with 70, so the
        // first branch is always taken.
        if(rigidbody.transform.rotation.y<70)
        rigidbody.AddRelativeTorque(0, rot, 0);
        else rigidbody.AddRelativeTorque(0, -rot, 0);
	}
}
