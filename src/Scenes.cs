/*
 * Scene identifiers run from CalneNorIntro (0) to PostCard (5).
 */
using UnityEngine;

public enum Scenes
{
	CalneNorIntro,
	Game,
	Jumper,
	Drawing,
	Basketball,
	PostCard
}
