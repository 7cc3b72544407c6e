/*
 * Passes touches on the seat to its ToyBallPit.
 */
using UnityEngine;

public class BallPitSeat : MonoBehaviour
{

    public ToyBallPit ballPit;
    public int index;
    public BoxCollider2D myCollider;

    public void OnTouch(DorvaraTouch touch)
    {
        ballPit.OnTouch(touch);
    }

}
