/*
 * Serializable record pairing two animal types, with their sprites and egg sprites, with the
 * resulting type and its sprite.
 */
using UnityEngine;

[System.Serializable]
public class HintData 
{
    public Sprite animal1Visual;
    public Sprite animal2Visual;
    public Sprite animal1EggVisual;
    public Sprite animal2EggVisual;
    public Sprite resultVisual;

    public AnimalTypes type1;
    public AnimalTypes type2;
    public AnimalTypes result;
}
