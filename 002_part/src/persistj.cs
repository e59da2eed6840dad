using UnityEngine;

/// <summary>
/// On the "dontdestroy" object: keeps the race's recorded times past level loads. The AI cars' stats
/// store car1Time to car5Time, CarStatsP stores carPTime and lastLev and then sends ShowTime.
/// </summary>
[System.Serializable]
public class persistj : MonoBehaviour
{
	public float car1Time;
	public float car2Time;
	public float car3Time;
	public float car4Time;
	public float car5Time;
	public float carPTime;
	public int lastLev;

	public virtual void Awake()
	{
		DontDestroyOnLoad(gameObject);
		if (!guiText)
			gameObject.AddComponent(typeof(GUIText));
	}

	// Shows the player's time and each car's in this object's GUIText.
	public virtual void ShowTime()
	{
		guiText.text = "Your time " + carPTime + " Seconds\n" +
			"Car 1 " + car1Time + "\nCar 2 " + car2Time + "\nCar 3 " + car3Time +
			"\nCar 4 " + car4Time + "\nCar 5 " + car5Time;
	}
}
