/*
 * On a tap, plays the click sound and tells the linked machine to begin matching.
 */
using UnityEngine;

public class ButtonMachineStart : Button
{
    public Machine machine;

    public override void Update()
    {
        base.Update();
        if( clicked() )
        {
            SoundController.instance.PlaySound( Sounds.ButtonClick, 1, false, 0, 0 );
            machine.BeginMatching();
        }
    }
}
