/// <summary>
/// Object states: enabled, disabled, or enabling and disabling in between.
/// </summary>
[System.Serializable]
public enum ObjectState {
	ENABLED,
	DISABLED,
	ENABLING,
	DISABLING,
}
