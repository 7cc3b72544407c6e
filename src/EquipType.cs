/// <summary>
/// Equip modes: Auto (0, the default) or Force.
/// </summary>
public enum EquipType
{
	Auto,
	Force
}
