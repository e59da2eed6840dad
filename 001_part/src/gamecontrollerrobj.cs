using UnityEngine;

/// <summary>
/// On "gamecontrollerobject": tiles writes scoreLast after every hit, and it is kept past the level
/// change at game over.
/// </summary>
public class gamecontrollerrobj : MonoBehaviour {

	public int scoreLast;

	void Awake () {
		DontDestroyOnLoad(gameObject);
	}
}
