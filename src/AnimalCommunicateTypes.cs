/// <summary>
/// An animal communicates in one of two ways, by animation or by emotion.
/// </summary>
public enum AnimalCommunicateTypes
{
	Animation,
	Emotion
}
