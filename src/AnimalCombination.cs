/*
 * Serializable record saying which two AnimalTypes combine into a resultType, with a name.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AnimalCombination
{
    public string name;
    public AnimalTypes resultType;
    public AnimalTypes type1;
    public AnimalTypes type2;
}
