// Runs the game as the host in example/ runs it: the scenes that Scenes builds, the player's
// actions as the host's commands, and the screen that the stand-in prints.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    public static StringWriter Screen;

    // a new world with no save, in the given system language, at the Loading screen
    public static void Start(string lang = "en_US.UTF-8")
    {
        Environment.SetEnvironmentVariable("LANG", lang);
        StandIn.Reset();
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(1);
        Utils.GAME_LEVEL = 0;
        Screen = new StringWriter();
        Console.SetOut(Screen);
        Scenes.Install();
        Do("scene Loading");
    }

    public static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Do(line);
        }
    }

    // the first run's tap, up to the Menu
    public static void Menu()
    {
        Start();
        Do("LoadingMN TapClick", "wait 5.2");
    }

    // picks plants into the team on the plants screen
    public static void Team(params int[] ids)
    {
        Do("MenuMN plantsClick true");
        foreach (int id in ids)
        {
            Do("PlantInfoMN seletedItemPlant " + id, "PlantInfoMN setPlantAttack");
        }
    }

    // a level started from the Menu with a team (by default plants 1, 2, 3, 4, 6), after 3-2-1-Go
    public static void Game(params int[] team)
    {
        Menu();
        Team(team.Length > 0 ? team : new[] { 1, 2, 3, 4, 6 });
        Do("MenuMN PlayClick", "scene Game", "wait 6");
    }

    // drags the plant of a team slot onto a tile
    public static void Plant(int slot, int tile)
    {
        Vector3 pos = GameObject.Find("Odat" + tile).transform.position;
        Do("PlayManager ItemPlantClick " + slot, string.Format(CultureInfo.InvariantCulture, "mouse {0} {1}", pos.x, pos.y),
            "PlayManager ItemPlantDrag", "PlayManager ItemPlantUp");
    }

    public static PlayerData Save()
    {
        return JsonUtility.FromJson<PlayerData>(PlayerPrefs.GetString(Utils.PREF_DATA));
    }

    public static void Edit(Action<PlayerData> change)
    {
        PlayerData data = Save();
        change(data);
        PlayerPrefs.SetString(Utils.PREF_DATA, JsonUtility.ToJson(data));
    }

    public static T Get<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public static string Text(string name)
    {
        return Get<Text>(name).text;
    }

    public static bool Shown(string name)
    {
        return Get<Animator>(name).GetBool("show");
    }
}
