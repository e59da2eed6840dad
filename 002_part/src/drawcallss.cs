/*
 * Counts, each frame, the visible renderers among objects gathered once at Start, so objects
 * created later are never counted; holding c logs each visible name and the list size.
 */
using System;
using UnityEngine;

[Serializable]
public class drawcallss : MonoBehaviour
{
    public int drawcalls;
    public GameObject[] allObjects;

    public virtual void Start()
    {
        allObjects = (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject));
        return;
    }

    public virtual void Update()
    {
        drawcalls = 0;
        foreach (GameObject go in allObjects) {
            Renderer rend = null;
            // Destroyed entries test false and are skipped.
            if (go) {
                rend = go.GetComponent(typeof(Renderer)) as Renderer;
            }
            if (rend && rend.isVisible) {
                drawcalls++;
                if (Input.GetKey("c")) {
                    Debug.Log(" here calculate " + rend.gameObject.name + "," + allObjects.Length);
                }
            }
        }
        return;
    }
}
