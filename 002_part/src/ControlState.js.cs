/// <summary>
/// Touch-input states, from waiting for fingers to moving, zooming or rotating.
/// </summary>
[System.Serializable]
public enum ControlState {
	WaitingForFirstTouch,
	WaitingForSecondTouch,
	MovingCharacter,
	WaitingForMovement,
	ZoomingCamera,
	RotatingCamera,
	WaitingForNoFingers,
}
