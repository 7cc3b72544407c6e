/*
 * Holds an animal's id, type and life type, plus static helpers that look up AnimalTypes names by
 * string.
 */
using System;
using UnityEngine;

public class AnimalData
{
    public int id;
    public AnimalLifeTypes lifeType;
    public AnimalTypes type;

    /// <summary>
    /// Compares each enum name exactly (ordinal, case-sensitive) and returns that name, or null
    /// when no name matches.
    /// </summary>
    public static String GetAnimalKindByString(string _kind_str)
    {
        String[] names = Enum.GetNames(typeof(AnimalTypes));

        for (int i = 0, len = names.Length; i < len; i++)
        {
            if (names[i] == _kind_str) return names[i];
        }

        return null;
    }

    /// <summary>
    /// 取得動物種類的索引值
    /// </summary>
    public static int GetAnimalKindIndexByString(string _kind_str)
    {
        string[] names = Enum.GetNames(typeof(AnimalTypes));

        for (int i = 0, len = names.Length; i < len; i++)
        {
            if (names[i] == _kind_str) return i;
        }

        // An unmatched string yields 0, which cannot be told apart from the first enum member.
        return 0;
    }

    public void Init(AnimalTypes type, AnimalLifeTypes lifeType)
    {
        this.type = type;
        this.lifeType = lifeType;

        // Requires World.instance to exist; the id comes from World's animalIds table, indexed by
        // the enum's integer value.
        id = World.instance.animalIds[(int)type];
    }
}
