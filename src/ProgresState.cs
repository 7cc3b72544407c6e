/// <summary>
/// ProgresState positions: InPlace (0, the default) or Moving.
/// </summary>
public enum ProgresState
{
	InPlace,
	Moving
}
