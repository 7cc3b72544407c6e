/// <summary>
/// Detection moments Entry, Exit and Stay; Entry is the default value.
/// </summary>
public enum DetectionType
{
	Entry,
	Exit,
	Stay
}
