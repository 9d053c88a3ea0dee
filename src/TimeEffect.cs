/*
 * Base for timed effects. StartEffect schedules ApplyEffect by name, either once after startTime
 * or every repeatTime seconds starting at startTime, and schedules EndEffect after duration; both
 * delays count from the call. EndEffect cancels every pending Invoke on this component and
 * destroys the whole GameObject.
 */
using UnityEngine;

//Variables//
public class TimeEffect : MonoBehaviour
{
    //Effect duration...
    public float duration;
    public float startTime;
    public float repeatTime;


    //Functions//

    void StartEffect()
    {   //START...
        //repeatTime = Repeating time, unless repeatTime = 0. Check start for early applications. 
        //Should be called right after the entity is summoned
        if (repeatTime > 0f)
        {   //Activate on timer for set amount of time...
            InvokeRepeating("ApplyEffect", startTime, repeatTime);
        }
        else
        {   //Activate after on set time...
            Invoke("ApplyEffect", startTime);
        }
        //Turn off...
        Invoke("EndEffect", duration);
        Debug.Log("dsfsdfdsf ");
    }

    public virtual void ApplyEffect()
    {   //Buff the object attached for given duration...

    }

    public virtual void EndEffect()
    {
        CancelInvoke();
        Destroy(gameObject);
    }

}
