/// <summary>
/// What a Touchable forwards its taps to; None (0) is removed on Start.
/// </summary>
public enum TouchableTypes
{
	None,
	Animal,
	AnimalBaby,
	Ball,
	BallPit,
	BallPitSeat,
	BasketballCannon,
	Bed,
	Box,
	Button,
	CoinsBar,
	DecorateObject,
	GiftBox,
	HatDecorationButton,
	HatDecorationItem,
	Item,
	MatchingMachine,
	MindBubble,
	Navigation,
	Owl,
	Seesaw,
	SeesawSeat,
	Timer,
	Toy,
	Trash
}
