/*
 * Records how an animal took a bed seat: the seat index, whether a countdown timer is shown, and
 * whether it jumped in on collision.
 */
using System;
using UnityEngine;

[Serializable]
public class BedSeatData
{
    public int seat;
    public bool showTimer;
    public bool enterOnCollision;

    public BedSeatData( int _seat, bool _showTimer, bool _enterOnCollision )
    {
        seat = _seat;
        showTimer = _showTimer;
        enterOnCollision = _enterOnCollision;
    }
}
