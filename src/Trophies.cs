/*
 * Shows a trophy shelf and the first trophieLevel trophies, based on the saved "trophieLevel"
 * value. InitTrophies loads the level, hides everything, then shows the shelf and the trophies.
 * HideAll has to run first because DisplayTrophies only turns trophies on. GetMinMax reports the x
 * range of the active trophies.
 */
using UnityEngine;

public class Trophies : MonoBehaviour
{
	public GameObject[] trophies;

	public GameObject shelf;

	public int trophieLevel;

	public void InitTrophies()
	{
		trophieLevel = CalneNor.SavedData.GetInt("trophieLevel", 0);
		HideAll();
		DisplayShelf();
		DisplayTrophies();
	}

	public void DisplayShelf()
	{
		if (trophieLevel > 0)
		{
			shelf.SetActive(value: true);
			// The room is widened to the last trophy's x whenever any level is reached, whatever
			// that level is.
			World.instance.ExtendRoomWidth(trophies[trophies.Length - 1].transform.position.x);
		}
		else
		{
			shelf.SetActive(value: false);
		}
	}

	public Vector2 GetMinMax()
	{
		// Both bounds start at 0, so the range always includes 0: active trophies at x 2 and 5
		// give (0, 5).
		float minX = 0f;
		float maxX = 0f;
		foreach (GameObject trophy in trophies)
		{
			if (trophy.active)
			{
				if (trophy.transform.position.x < minX)
				{
					minX = trophy.transform.position.x;
				}
				if (trophy.transform.position.x > maxX)
				{
					maxX = trophy.transform.position.x;
				}
			}
		}
		return new Vector2(minX, maxX);
	}

	public void DisplayTrophies()
	{
		int index = 0;
		if (trophieLevel != 0)
		{
			foreach (GameObject trophy in trophies)
			{
				// A level above the array length simply shows every trophy.
				if (index < trophieLevel)
				{
					trophy.SetActive(value: true);
				}
				index++;
			}
		}
	}

	public void HideAll()
	{
		foreach (GameObject trophy in trophies)
		{
			trophy.SetActive(value: false);
		}
	}
}
