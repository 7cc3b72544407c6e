/*
 * Describes what a shop purchase spawns. Buy reads animalType only when spawnType is Animal.
 */
using System;
using UnityEngine;

[Serializable]
public class SpawnData
{
    public string name;
    public SpawnType spawnType;
    public GameObject prefab;
    public AnimalTypes animalType;
    public ToyType toyType;
    public int bedType;
}
