/// <summary>
/// Jumper events; FlyingBall is the only member, with value 0.
/// </summary>
public enum JumperEvents
{
	FlyingBall
}
