/*
 * On a tap, sets up and shows the machine scheme popup and plays a click sound. base.Update runs
 * first to detect the tap.
 */
using UnityEngine;

public class ButtonMachineScheme : Button
{
    public override void Update()
    {
        base.Update();
        if( clicked() )
        {
            World.instance.machineSchemePopup.Init();
            World.instance.machineSchemePopup.Show();
            SoundController.instance.PlaySound( Sounds.ButtonClick, 1, false, 0, 0 );
        }
    }
}
