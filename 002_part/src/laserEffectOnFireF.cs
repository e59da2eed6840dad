/*
 * Flashes this object's renderer for 0.05 seconds while the f key is held, the FireBullet's
 * strtticking is false and its total is above zero. The renderer starts hidden.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class laserEffectOnFireF : MonoBehaviour
{
    public bool isShowingLaser;

    public FireBullet x;

    public virtual void Start()
    {
        GetComponent<Renderer>().enabled = false;
    }

    public virtual void Update()
    {
        if (Input.GetKey("f") && !x.strtticking && x.total > 0)
        {
            StartCoroutine(showLaser());
        }
    }

    public virtual IEnumerator showLaser()
    {
        // Update starts a new coroutine on every frame the key is held, so any that start during a
        // flash leave here.
        if (isShowingLaser)
        {
            yield break;
        }
        isShowingLaser = true;
        GetComponent<Renderer>().enabled = true;
        yield return new WaitForSeconds(0.05f);
        resetLaser();
        isShowingLaser = false;
    }

    public virtual void resetLaser()
    {
        GetComponent<Renderer>().enabled = false;
    }

    public virtual void Main()
    {
    }
}
