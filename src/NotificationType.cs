/// <summary>
/// Notification subjects: NewShopItem (0) or NewGame (1).
/// </summary>
public enum NotificationType
{
	NewShopItem,
	NewGame
}
