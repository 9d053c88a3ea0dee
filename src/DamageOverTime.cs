/*
 * Adds an integer per-second damage field to the timed effect base.
 */
using UnityEngine;

//Variables//
public class DamageOverTime : TimeEffect
{   //Damage per second...
    public int damage;


    //Inherited Functions//

    public override void ApplyEffect()
    {
        
    }
}
