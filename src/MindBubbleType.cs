/// <summary>
/// Mind bubble kinds: Feed (0, the default), AdultFeed, GrowUp or Communicate.
/// </summary>
public enum MindBubbleType
{
	Feed,
	AdultFeed,
	GrowUp,
	Communicate
}
