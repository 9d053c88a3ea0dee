/*
 * Every 300 seconds, the UpDateEngine coroutine adds 5 to the saved energy under
 * Utils.PREF_NANG_LUONG while it is below 50. The check comes before the add, so 48 becomes 53.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;


public class DontStop : MonoBehaviour
{
    // 5 phút được 5 năng lượng
    private DateTime oldDate, currentDate;
    private int minutes, livesGiven;
    private int lives;
    private bool isPaused;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(UpDateEngine());
    }
    IEnumerator UpDateEngine()
    {
        while (true)
        {
            yield return new WaitForSeconds(300);
            int nl = PlayerPrefs.GetInt(Utils.PREF_NANG_LUONG);
            if (nl < 50)
            {
                nl = nl + 5;
                PlayerPrefs.SetInt(Utils.PREF_NANG_LUONG, nl);
            }
        }
    }
}
