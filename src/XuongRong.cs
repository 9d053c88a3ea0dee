/*
 * Grants its plant experience forever, once every three cooldowns, re-reading cooldown each cycle;
 * for example, a cooldown of 5 gives experience every 15 seconds.
 */
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class XuongRong : MonoBehaviour
{
    [SerializeField]
    PlantBase plantBase;
    public GameObject Effect;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(CoolDownEffect());
    }

    IEnumerator CoolDownEffect()
    {
        while (true)
        {
            yield return new WaitForSeconds(GetComponent<PlantBase>().cooldown*3);           
            GetComponent<PlantBase>().IncreateExp();
        }

    }


}
