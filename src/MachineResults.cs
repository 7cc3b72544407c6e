/// <summary>
/// Machine outcomes: Waiting (0, the default), Correct or Wrong.
/// </summary>
public enum MachineResults
{
	Waiting,
	Correct,
	Wrong
}
