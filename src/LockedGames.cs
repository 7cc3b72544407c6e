/*
 * Serializable record of a locked game, its lock item, display and played flag.
 */
using UnityEngine;

[System.Serializable]
public class LockedGames
{
    public GamesList game;
    public AnimalTypes lockItem;

    public GameObject displayObject;
    public Sprite displaySprite;

    public bool isPlayed;
}
