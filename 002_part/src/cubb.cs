using UnityEngine;

/// <summary>
/// Pushes this object forward along z while "f" is held or on a touch that begins this frame.
/// </summary>
[System.Serializable]
public class cubb:MonoBehaviour{

    public RuntimePlatform platform;
    public GameObject go;
    public float cx;
    public float cy;
    public float cz;

    public Vector3 fV;


    public bool htt=false;
    // Use this for initialization
    public void Start () {
        go.guiText.text = " ha ha ha " + transform.localPosition ;
        cx = Screen.width / 2;
        cy = Screen.height / 2;

        // Adds the Rigidbody at runtime with gravity off, so the only movement comes from the
        // pushes.
        gameObject.AddComponent("Rigidbody");
        rigidbody.useGravity = false;
	}
	
	// Update is called once per frame
	public void Update () {
        fV = new Vector3(0, 0, 2.5f);

        if (Input.GetKey("f"))
        {
            htt = true;
        }


        platform = Application.platform;


        if (Input.touchCount > 0 )
        if (Input.GetTouch(0).phase == TouchPhase.Began)
        {
            htt = true;
        }
	}
    public void FixedUpdate()
    {

        // From rest it gets acceleration 2.5; once moving it gets 5.
        if (htt)  if(rigidbody.velocity.sqrMagnitude == 0) rigidbody.AddForce(fV, ForceMode.Acceleration); else rigidbody.AddForce((fV*2f), ForceMode.Acceleration);
        // Cleared once the physics step has used it, so a push needs input since the last step.
        htt = false;
    }
 

}
