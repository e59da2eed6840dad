/*
 * Lifts the object along an arc and turns it half a turn about z, both driven by progress from 0
 * to 90.
 */
using UnityEngine;

public class ArcFlipper : MonoBehaviour 
{
    public float progress;

    public float height = 5.0f;

    Vector3 origin, origRot, flipRot;

    void Start()
    {
        origin = transform.position;
        origRot = flipRot = transform.rotation.eulerAngles;
        flipRot.z += 180f;
    }

    void Update()
    {
        progress = Mathf.Clamp(progress, 0, 90);
        Vector3 pos = origin;
        // Sin times cos peaks at 45, so height 5 lifts it 2.5 above origin, back at 0 and 90.
        pos.y = Mathf.Sin(progress * Mathf.Deg2Rad)*Mathf.Cos(progress * Mathf.Deg2Rad) * height + origin.y;
        transform.position = pos;
        
        transform.rotation = Quaternion.Lerp(Quaternion.Euler(origRot), Quaternion.Euler(flipRot), progress/90.0f);
    }
} 
