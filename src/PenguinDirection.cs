/// <summary>
/// Penguin facing given as a sign: LEFT is -1, RIGHT is 1.
/// </summary>
public enum PenguinDirection {
	LEFT = -1,
	RIGHT = 1
}
