/// <summary>
/// Mind bubble emoji run from Apple (0) to Gift (31); inserting a member mid-list renumbers every
/// later one.
/// </summary>
public enum MindBubbleEmoji
{
	Apple,
	Ball,
	Bug,
	Cactus,
	Cake,
	Celebrate,
	Drops,
	Happy,
	Heart,
	Love,
	OpenMouth,
	Sleep,
	Smile,
	WideSmile,
	Painting,
	Pig,
	Umbrealla,
	Apple_2,
	Basket,
	Bed2,
	Cannon,
	Coin,
	Egg,
	Picture,
	Rocket,
	Sleep2,
	Star,
	Trampoline,
	Trophy,
	Trophy2,
	Poop,
	Gift
}
