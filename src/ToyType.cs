/// <summary>
/// Toy kinds; the names are save keys and the values index World.prefabsToys.
/// </summary>
public enum ToyType
{
	Ball,
	BallPit,
	Box,
	Cannon,
	Drums,
	Owl,
	Plane,
	RockingHorse,
	Seesaw,
	Skate,
	Slide,
	Swing,
	Trampoline,
	Treadmill,
	Xylophone
}
