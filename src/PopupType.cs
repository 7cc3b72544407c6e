/// <summary>
/// Popup kinds: Hint (0, the default) or OptionalHint.
/// </summary>
public enum PopupType
{
	Hint,
	OptionalHint
}
