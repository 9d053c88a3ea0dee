/*
 * On start, tries to show a full-screen ad and swallows any exception it throws, then quits the
 * application.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FinishMn : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        StartCoroutine(FinishGame());
    }
    IEnumerator FinishGame()
    {
        try
        {
            MyAdvertisement.ShowFullNormal();
        }
        catch (System.Exception)
        {
            //system interuction
        }
        // Quitting comes five seconds after the ad call, whether or not that call threw.
        yield return new WaitForSeconds(5);
        Application.Quit();
    }
}
