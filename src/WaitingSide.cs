/// <summary>
/// The side of a dialog that waits for its turn: Left or Right.
/// </summary>
public enum WaitingSide
{
	Left,
	Right
}
