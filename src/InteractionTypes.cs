/// <summary>
/// Interaction kinds; None is 0, followed by StrongSwipe and Drop.
/// </summary>
public enum InteractionTypes
{
	None,
	StrongSwipe,
	Drop
}
