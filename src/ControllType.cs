/// <summary>
/// Control schemes: the user either rotates the cannon or clicks a button.
/// </summary>
public enum ControllType
{
	UserRotateCannon,
	UserButtonClick
}
