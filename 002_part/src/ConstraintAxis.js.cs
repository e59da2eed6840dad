/// <summary>
/// Axis choices X, Y and Z, serializable so they can be picked in the inspector.
/// </summary>
[System.Serializable]
public enum ConstraintAxis {
	X, Y, Z
}
