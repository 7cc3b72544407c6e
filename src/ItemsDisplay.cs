/*
 * Shows the items the player has unlocked. Unlock flags are kept in saved data per index, either
 * "ItemUnlocked" over gameObjects or "SortedItemUnlocked" over sortedObjects, depending on `sort`.
 * It also picks which item a level should award next, records ownership, and reports the
 * horizontal span of visible items. Everything starts hidden in Awake; DisplayItems must be called
 * to reveal what is unlocked. In sorted mode the old per-item flags are first copied into sorted
 * flags by matching GameObjects.
 */
using UnityEngine;
using CalneNor;

public class ItemsDisplay : MonoBehaviour
{
    public bool sort;
    public GameObject[] gameObjects;
    public GameObject[] sortedObjects;
    public static ItemsDisplay instance;
    public int currentLevel;
    void Awake()
    {
        instance = this;
        HideAll();
    }

    /// <summary>
    /// Recursively walks forward from the index after _level and returns the first sortedObjects
    /// entry whose saved flag is still 0, or null when every later item is unlocked. Example: with
    /// 5 items and indices 3 and 4 unlocked, a call with _level 2 checks 3, then 4, then returns
    /// null.
    /// </summary>
    GameObject GiveNextInLine(int _level)
    {
        GameObject go = null;
        _level++;
        if (_level <= sortedObjects.Length - 1)
        {
            if (SavedData.GetInt("SortedItemUnlocked" + _level, 0) != 0)
            {
                go = GiveNextInLine(_level);
            }
            else
            {
                go = sortedObjects[_level];
            }

        }
        else
        {
            go = null;
        }

        return go;
    }

    /// <summary>
    /// In sorted mode this picks the item to award for a level. If that level's item is still
    /// locked, it is returned. Otherwise the search returns the first locked item below _level, or,
    /// if all of those are owned, the first locked item after it. Example: items 0, 1 and 2 owned
    /// and _level 2: index 0 is owned, index becomes 1 and the loop continues; index 1 is owned,
    /// index becomes 2 and reaches _level, so GiveNextInLine(2) looks from index 3 on. Unsorted
    /// mode just indexes gameObjects.
    /// </summary>
    public GameObject GetDisplayItemByLevel(int _level)
    {
        GameObject goResult = null;
        if (sort)
        {
            if (_level > sortedObjects.Length - 1)
            {
                return null;
            }
            if (SavedData.GetInt("SortedItemUnlocked" + _level, 0) == 0)
            {
                goResult = sortedObjects[_level];
            }
            else
            {
                // Even for _level 0 the loop stops after one step, because index becomes 1, which
                // is at least 0, and then GiveNextInLine searches upward.
                int index = 0;
                foreach (GameObject go in sortedObjects)
                {

                    if (SavedData.GetInt("SortedItemUnlocked" + index, 0) == 0)
                    {
                        goResult = sortedObjects[index];
                        break;
                    }
                    index++;
                    if (index >= _level)
                    {
                        goResult = GiveNextInLine(_level);
                        break;
                    }
                }
            }

        }
        else
        {
            if (_level > gameObjects.Length - 1)
            {
                return null;
            }
            goResult = gameObjects[_level];

        }
        return goResult;
    }

    public void SetItemOwnedByLevel(int _level)
    {
        SavedData.SetInt("SortedItemUnlocked" + _level, 1);
    }

    /// <summary>
    /// Returns the item's position in sortedObjects. When the object isn't in the array, the result
    /// equals sortedObjects.Length.
    /// </summary>
    public int GetToyGiftIndexByItem(GameObject _go)
    {
        int index = 0;
        foreach (GameObject go in sortedObjects)
        {
            if (go.gameObject == _go)
            {
                break;
            }
            index++;
        }
        return index;
    }

    /// <summary>
    /// min and max start at 0, so the result always spans 0. Example: visible items at x = 2 and x
    /// = 5 give (0, 5), not (2, 5). Inactive objects are ignored.
    /// </summary>
    public Vector2 GetMinMax()
    {
        int l = 0;
        float min = 0;
        float max = 0;
        Vector2 v = new Vector2(min, max);

        if (sort)
        {
            l = sortedObjects.Length;
            for (int i = 0; i < l; i++)
            {
                if (sortedObjects[i].active)
                {
                    if (sortedObjects[i].transform.position.x < min)
                    {
                        min = sortedObjects[i].transform.position.x;
                    }
                    if (sortedObjects[i].transform.position.x > max)
                    {
                        max = sortedObjects[i].transform.position.x;
                    }
                }
            }
            v = new Vector2(min, max);
        }
        else
        {
            l = gameObjects.Length;
            for (int i = 0; i < l; i++)
            {
                if (gameObjects[i].active)
                {
                    if (gameObjects[i].transform.position.x < min)
                    {
                        min = gameObjects[i].transform.position.x;
                    }
                    if (gameObjects[i].transform.position.x > max)
                    {
                        max = gameObjects[i].transform.position.x;
                    }
                }
            }
            v = new Vector2(min, max);
        }
        return v;
    }

    void DisplaySortedItems()
    {
        int index = 0;
        int indexSorted = 0;
        // Copies each unlocked item's flag into the sorted flag of every sortedObjects entry
        // holding the same GameObject, so unlocks recorded with unsorted indices carry over to
        // sorted positions.
        foreach (GameObject go in gameObjects)
        {
            if (SavedData.GetInt("ItemUnlocked" + index, 0) == 1)
            {
                indexSorted = 0;
                foreach (GameObject go2 in sortedObjects)
                {
                    if (go.gameObject == go2.gameObject)
                    {
                        SavedData.SetInt("SortedItemUnlocked" + indexSorted, 1);
                    }
                    indexSorted++;
                    if (indexSorted > sortedObjects.Length)
                    {
                        break;
                    }
                   
                }
            }

            index++;
        }

        index = 0;
        // Visibility then follows the sorted flags alone, which include both the copied flags and
        // those set by SetItemOwnedByLevel.
        foreach (GameObject go in sortedObjects)
        {
            go.SetActive(SavedData.GetInt("SortedItemUnlocked" + index, 0) == 1);
            index++;
        }
    }

    public void DisplayItems()
    {
        int l = 0;
        if (sort)
        {
            DisplaySortedItems();
        }
        else
        {
            l = gameObjects.Length;
            for (int i = 0; i < l; i++)
            {
                gameObjects[i].SetActive(SavedData.GetInt("ItemUnlocked" + i, 0) == 1);
            }
        }

    }

    void HideAll()
    {
        int l = 0;
        if (sort)
        {
            l = sortedObjects.Length;
            for (int i = 0; i < l; i++)
            {
                sortedObjects[i].SetActive(false);
            }
        }
        else
        {
            l = gameObjects.Length;
            for (int i = 0; i < l; i++)
            {
                gameObjects[i].SetActive(false);
            }
        }

    }
}
