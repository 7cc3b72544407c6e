/// <summary>
/// Reasons for a mind bubble; BabyEat is 0 and Happy is 6.
/// </summary>
public enum MindBubbleState
{
	BabyEat,
	AdultEat,
	Poop,
	Growup,
	Love,
	Heart,
	Happy
}
