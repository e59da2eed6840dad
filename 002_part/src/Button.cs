/*
 * Turns the GUI text green on hover, playing any attached audio, and white on exit. A click sends
 * the action string as a message to the scene's gamecontroller.
 */
using UnityEngine;

[System.Serializable]
public class Button : MonoBehaviour
{
	public string action = "The name of the action";
	public void OnMouseEnter() 
	{
		if (audio) audio.Play();
		guiText.material.color = Color.green;
	}
	
	public void OnMouseExit() 
	{
		guiText.material.color = Color.white;
	}
	
	public void OnMouseDown() 
	{
		gamecontroller gameController =
		FindObjectOfType (typeof(gamecontroller)) as gamecontroller;
		gameController.SendMessage(action);
	}
}
