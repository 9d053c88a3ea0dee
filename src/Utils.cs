using System.Collections.Generic;
using UnityEngine;

public class Utils
{
    // khoa luu PlayerPrefs
    public const string PREF_DATA = "PREF_DATA";
    public const string PREF_NANG_LUONG = "PREF_NANG_LUONG";
    public const string PREF_LEVEL_UNLOCK = "PREF_LEVEL_UNLOCK";
    public const string PREF_SAVE_TIME = "PREF_SAVE_TIME";
    public const string PREF_SAVE_TIME_COUNTER = "PREF_SAVE_TIME_COUNTER";
    public const string KEY_MUSIC = "KEY_MUSIC";
    public const string KEY_SOUND = "KEY_SOUND";

    // thoi gian lam moi cua hang (giay)
    public const int TIME_COUNTER_REFESH_SHOP = 3600;
    // kinh nghiem cua cay moi lan hanh dong
    public const int EXP_PER = 5;
    // man cao nhat co the mo (man 0 den 99)
    public const int MAX_GAME_LEVEL = 100;
    // man dang choi, bat dau tu 0
    public static int GAME_LEVEL = 0;

    public static string FloatToTime(float seconds, string format)
    {
        string[] parts = format.Split(':');
        int total = (int)seconds;
        return (total / 60).ToString(parts[0]) + ":" + (total % 60).ToString(parts[1]);
    }

    public static void Shuffle<T>(List<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            T temp = list[i];
            list[i] = list[j];
            list[j] = temp;
        }
    }
}
