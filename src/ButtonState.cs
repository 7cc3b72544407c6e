/// <summary>
/// Button outcomes: Neutral (0, the default), Clicked or Canceled.
/// </summary>
public enum ButtonState
{
	Neutral,
	Clicked,
	Canceled
}
