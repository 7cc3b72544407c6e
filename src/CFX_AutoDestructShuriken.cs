/*
 * Checks every 0.5 s whether the particle system and its children have finished. It then
 * deactivates or destroys the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent( typeof( ParticleSystem ) )]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;

    void OnEnable()
    {
        // Restarts on every enable, so a deactivated effect that is reused is checked again.
        StartCoroutine( "CheckIfAlive" );
    }

    IEnumerator CheckIfAlive()
    {
        ParticleSystem ps = GetComponent<ParticleSystem>();

        while( ps != null )
        {
            yield return new WaitForSeconds( 0.5f );
            if( !ps.IsAlive( true ) )
            {
                if( OnlyDeactivate )
                {
                    gameObject.SetActive( false );
                    break;
                }
                else
                {
                    GameObject.Destroy( gameObject );
                    break;
                }
            }
        }
    }
}
