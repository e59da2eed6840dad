/*
 * Creates a white spot light with range 40 and intensity 8 at world position (0, 0.75, 1.2) when
 * the component starts; Update does nothing.
 */
using UnityEngine;

[System.Serializable]
public class AddLight : MonoBehaviour
{
	public void Start ()
	{
			GameObject lightGameObject = new GameObject("The Light");
			lightGameObject.AddComponent(typeof(Light));
			lightGameObject.light.color = Color.white;
			lightGameObject.light.type = LightType.Spot;
			lightGameObject.light.range = 40;
			lightGameObject.light.intensity = 8;
			gameObject.AddComponent("lightGameObject");
			lightGameObject.transform.position = new Vector3(0, .75f, 1.2f);
		
	}
		public void Update () {
		}
}
