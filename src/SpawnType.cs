/// <summary>
/// What a shop item spawns: None (0, the default), an animal, a toy, a toy that is not decorated, a bed or the matching machine.
/// </summary>
public enum SpawnType
{
	None,
	Animal,
	Toy,
	ToyNoDecorate,
	Bed,
	MatchingMachine
}
