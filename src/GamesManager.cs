/*
 * Decides which list games are unlocked and whether to advertise one. Both passes walk
 * selectedLockData, which Start points at lockData. ActivateGameList enables each entry whose lock
 * item is an active World skin, disables the rest, and sets a saved notif_ flag per unlocked game,
 * which makes TryShowNotification skip those games afterwards. TryShowNotification shows the games
 * notification for the first eligible game and otherwise hides it; Update hides it whenever the
 * shop notification is also showing.
 */
using UnityEngine;

public class GamesManager : MonoBehaviour {

	public LockedGames[] lockData;
    public LockedGames[] lockDataIAP;
    public LockedGames[] selectedLockData;
	public NewItemNotification gamesNotification;
	public NewItemNotification shopNotification;

	void Start () {
		selectedLockData = lockData;
	}

	public void ActivateGameList()
    {
        foreach (LockedGames game in selectedLockData)
        {
            // A missing key reads as 0, so a game counts as played only after its "_isPlayed" key
            // is saved as 1.
            if (CalneNor.SavedData.GetInt(game.game.ToString() + "_isPlayed", 0) == 1)
            {
                game.isPlayed = true;
            }

            if (World.instance.IsSkinActive(game.lockItem.ToString()))
            {
                ActivateGame(game.displayObject);
                CalneNor.SavedData.SetInt("notif_" + game.displaySprite.name, 1);
                continue;
            }
            else
            {
                DeActivateGame(game.displayObject);
            }
        }
    }

	public void ActivateGame(GameObject _game)
	{
		_game.GetComponent<GameListGame>().Enable();
	}

    public void DeActivateGame(GameObject _game)
    {
        _game.GetComponent<GameListGame>().Disable();
    }

    public void TryShowNotification()
	{
		foreach (LockedGames game in selectedLockData)
		{
			if (game.isPlayed) continue;

			if (CalneNor.SavedData.GetInt(game.game.ToString() + "_isPlayed", 0) == 1)
			{
				game.isPlayed = true;
				continue;
			}

			if (CalneNor.SavedData.GetInt("notif_" + game.displaySprite.name, 0) == 1)
			{
				game.isPlayed = true;
				continue;
			}


			if (World.instance.IsSkinActive(game.lockItem.ToString()))
			{
				if (shopNotification.state != NotificationState.Enabled)
				{
					// Needs at least two adult animals, or one baby plus one adult; one adult with
					// no babies shows nothing.
					if ((World.instance.animals.Count >= 2) || (World.instance.babyAnimals.Count >= 1 && World.instance.animals.Count >= 1))
                    {
						gamesNotification.Show(NotificationType.NewGame, game.displaySprite);
						return;
					}
				}
			}
		}
		// Reached only when no game qualified, since a shown notification returns early.
		gamesNotification.Hide();
	}

	void Update()
	{
        if (shopNotification.state == NotificationState.Enabled && gamesNotification.state == NotificationState.Enabled)
        {
			gamesNotification.Hide();
        }
	}
}
