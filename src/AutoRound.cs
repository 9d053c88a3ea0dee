/*
 * Spins Child clockwise without end: a coroutine started in Start lowers its z rotation by 30
 * degrees every physics step, so the spin rate follows the fixed timestep.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AutoRound : MonoBehaviour
{
    public bool checkAuto=true;
    [SerializeField] private GameObject Child;
    private void Start()
    {
        StartCoroutine(RoundIE());
    }
    private IEnumerator RoundIE()
    {
        while(true)
        {
            yield return new WaitForFixedUpdate();
            Vector3 tmp = Child.transform.rotation.eulerAngles;
            tmp.z = tmp.z - 30;
            Child.transform.rotation = Quaternion.Euler(tmp);
        }
    }
}
