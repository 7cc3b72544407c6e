/// <summary>
/// Animal behaviour states run from None (0, the default) to Sing (18); an animal value holds
/// exactly one of them.
/// </summary>
public enum AnimalState
{
	None,
	Walking,
	Running,
	Waiting,
	Dragging,
	GetBackUp,
	Talking,
	InToy,
	Eating,
	InPod,
	Sleeping,
	PhysicsTakeOver,
	MidAir,
	ShowAffection,
	Pooping,
	InBed,
	WaitingForFood,
	StopForFood,
	Sing
}
