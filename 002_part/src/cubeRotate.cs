using UnityEngine;

[System.Serializable]
public class cubeRotate:MonoBehaviour{

    public float rot;

	// Update is called once per frame
	public void Update () {

        // Turns one way while the yaw is under 70 degrees, and back once past it.
        if(rigidbody.transform.rotation.eulerAngles.y<70)
        rigidbody.AddRelativeTorque(0, rot, 0);
        else rigidbody.AddRelativeTorque(0, -rot, 0);
	}
}
