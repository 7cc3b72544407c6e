/*
 * Reuses ToyXylophone's behaviour unchanged under its own type.
 */
using UnityEngine;

public class ToyDrums : ToyXylophone
{
    
}
