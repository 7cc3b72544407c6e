/// <summary>
/// Dialog lengths: Short (0, the default) or Long.
/// </summary>
public enum DialogType
{
	Short,
	Long
}
