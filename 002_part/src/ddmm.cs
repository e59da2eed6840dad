using UnityEngine;

[System.Serializable]
public class ddmm:MonoBehaviour{

    public GUIText guitextt;
	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
	
	
	
	}

    /// <summary>
    /// Shows the raw stream progress of level 9, from 0 to 1, each time the button is pressed.
    /// </summary>
    public void OnGUI()
    {
        if (GUI.Button(new Rect(Screen.width * 1 / 10, Screen.height * 1 / 10, Screen.width * 1 / 10, Screen.height * 1.1f / 20), "PREV"))
            guitextt.text = Application.GetStreamProgressForLevel(9).ToString();
    }
}
