/*
 * While e is held, each frame pushes the objects named car2 and car45 with explosion force centred
 * on themselves. It then logs the tag of every collider within 100 units and pushes those whose
 * rigidbody is tagged AICar.
 */
using System;
using UnityEngine;

[Serializable]
public class exposiveforce : MonoBehaviour
{
    public virtual void Start()
    {
        return;
    }

    public virtual void Update()
    {
        explode();
        return;
    }

    public virtual void explode()
    {
        if (Input.GetKey("e"))
        {
            // GameObject.Find returns null when no object has that name, so a missing car stops
            // this frame here.
            GameObject.Find("car2").rigidbody.AddExplosionForce(15000f,GameObject.Find("car2").transform.position,500f,1f);
            GameObject.Find("car45").rigidbody.AddExplosionForce(15000f,GameObject.Find("car45").transform.position,500f,1f);
            Transform self = transform;
            float radius = 100f;
            float force = 99000f;
            Collider[] hits = Physics.OverlapSphere(self.position,radius);
            foreach (Collider hit in hits) {
                Debug.Log(" x x x x x x x x  " + hit.gameObject.tag);
            }
            foreach (Collider hit in hits) {
                if (hit.rigidbody && hit.rigidbody.gameObject.tag == "AICar")
                {
                    Debug.Log(" yes " + hit.rigidbody.gameObject.name);
                    // The centre is this object's own collider position, so this object needs a
                    // collider.
                    hit.rigidbody.AddExplosionForce(force,collider.gameObject.transform.position,radius);
                }
            }
        }
        return;
    }
}
