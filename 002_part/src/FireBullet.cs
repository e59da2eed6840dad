using System.Collections;
using UnityEngine;

/// <summary>
/// On "f", while total > 0 and not strtticking, fires a copy of bullet from this object's position
/// pushed forward, takes 1 from total and sets strtticking until reloadTime has passed.
/// laserEffectOnFireF reads strtticking and total in its Update, so the shot is taken in
/// LateUpdate, after that check, and only when strtticking was already clear in Update: the
/// reload clears it after Update, and the laser must see it clear to flash for the next shot.
/// </summary>
[System.Serializable]
public class FireBullet : MonoBehaviour
{
	public GameObject bullet;
	public int total = 10;
	public bool strtticking;
	public float reloadTime = 0.5f;
	public float force = 2000;
	bool ready;

	public virtual void Update()
	{
		ready = !strtticking;
	}

	public virtual void LateUpdate()
	{
		if (Input.GetKey("f") && total > 0 && ready)
		{
			GameObject shot = (GameObject)Instantiate(bullet, transform.position, transform.rotation);
			shot.rigidbody.AddForce(transform.forward * force);
			total--;
			strtticking = true;
			StartCoroutine(reload());
		}
	}

	public virtual IEnumerator reload()
	{
		yield return new WaitForSeconds(reloadTime);
		strtticking = false;
	}
}
