/*
 * Counts down 600 steps of delta seconds and shows the count. In the last 100 steps it flashes the
 * Spine skeleton between PlayManager.colorFire and white. At the end it grants experience and has
 * PlayManager create a fire effect on this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class OtQuy : MonoBehaviour
{
    [SerializeField]
    PlantBase plantBase;
    public Text txtTime;
    bool swipe;
    private float count = 600f;
    private float delta = 0.02f;
    private int maxCheck = 10;
    private int check = 10;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(CoolDownEffect());
    }

    IEnumerator CoolDownEffect()
    {
        while (count > 0)
        {
            yield return new WaitForSeconds(delta);
            count -= 1;
            if (count < 100)
            {
                // check counts down to zero, then toggles the color and resets to maxCheck, which
                // also drops by one on every step. The first toggle comes after ten steps; by then
                // maxCheck is at or below zero, so the color toggles on every later step.
                check--;
                if (check <= 0)
                {
                    check = maxCheck;
                    swipe = !swipe;
                }
                if (swipe)
                {
                    GetComponentInChildren<SkeletonAnimation>().skeleton.SetColor(PlayManager.instance.colorFire);
                    maxCheck-= 1;
                }
                else
                {
                    GetComponentInChildren<SkeletonAnimation>().skeleton.SetColor(Color.white);
                    maxCheck -= 1;
                }
            }
            txtTime.text = "" + count;
            if (count < 0)
            {
                count = 0;
                break;
            }
        }
        GetComponent<PlantBase>().IncreateExp();
        PlayManager.instance.CreateEffectFire(gameObject);
    }
}
