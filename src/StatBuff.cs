/*
 * Raises a stat by a percentage for a while and shows an effect object while the buff is active.
 * StartEffect runs two coroutines at the same time: one applies the buff after startTime and the
 * other reverts it after duration. Both send the signed percent to BuffStat on the same GameObject
 * through SendMessage. isBuffed keeps each direction from running twice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//Variables//
public class StatBuff : TimeEffect
{   //Buff percent...
    [SerializeField]
    private GameObject buffEffectPrefab;

    public float buffValuePecent;
    private bool isBuffed;

    private GameObject effect;


    //Functions//
    private void StartEffect()
    {
        //called first
        StartCoroutine(ApplyEffect());
        StartCoroutine(EndEffect());
    }

    IEnumerator ApplyEffect()
    {   //Wait for the start time then apply the stat buff...
        yield return new WaitForSeconds(startTime);
        if(!isBuffed)
        {   //Apply alteration...
            isBuffed = true;
            SendMessage("BuffStat", buffValuePecent);
            ShowEffect(true);
        }
    }
    IEnumerator EndEffect()
    {   //Wait for the effect duration then revert the stat buff...
        // duration counts from StartEffect, not from when the buff was applied, so a duration
        // shorter than startTime makes the revert find nothing to undo.
        yield return new WaitForSeconds(duration);
        if (isBuffed)
        {   //Apply alteration...
            isBuffed = false;
            SendMessage("BuffStat", -buffValuePecent);
            ShowEffect(false);
        }
    }
    void ShowEffect(bool isShow)
    {
        // The first call only creates the effect as a child tagged like this object; later calls
        // show or hide that instance.
        if (effect == null)
        {
            effect = Instantiate(buffEffectPrefab, transform);
            effect.tag = tag;
        }
        else if (isShow)
        {
            effect.SetActive(true);
        }
        else
        {
            effect.SetActive(false);
        }
    }
}
