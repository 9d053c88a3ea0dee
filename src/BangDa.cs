/*
 * Counts down from 600, showing the remaining count in txtTime, then grants experience through the
 * sibling PlantBase. After that it spawns Effect, hides the first two children and, two seconds
 * later, asks plantBase to remove the plant.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BangDa : MonoBehaviour
{
    [SerializeField]
    PlantBase plantBase;
    public GameObject Effect;
    public Text txtTime;
    private float count = 600f;
    private float delta = 0.001f;
    // Start is called before the first frame update
    void Start()
    {
        count = 600f;
        StartCoroutine(CoolDownEffect());
    }

    IEnumerator CoolDownEffect()
    {
        while (count>0)
        {
            // A wait this short ends after about one frame, so the countdown advances roughly one
            // step per frame.
            yield return new WaitForSeconds(delta);
            count -= 1;
            txtTime.text = "" + count;
            if (count < 0)
            {
                count = 0;
                break;
            }
        }
        GetComponent<PlantBase>().IncreateExp();
        StartCoroutine(SwampEffect());
    }

    IEnumerator SwampEffect()
    {
        Instantiate(Effect, transform);
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(1).gameObject.SetActive(false);
        yield return new WaitForSeconds(2f);
        plantBase.atcDead();
    }
}
