/*
 * Drives the Menu and Game scenes through the Play command helper and checks what a level does:
 * the starting layout, planting, leaves, zombie waves, drops, hearts, win and game over, items,
 * pause and the reward video. Most tests call ToLevel and then Begin, which optionally swaps in a
 * wave list. Timed waits move play to a known moment, such as the first zombie. Kill and ToHouse
 * seed UnityEngine.Random just before a zombie leaves play, so the drop is fixed. Results are read
 * from scene objects, UI texts, PlayerPrefs and the save.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTest
{
    /// <summary>
    /// Plant ids in team order: slot i holds data.cay[TeamIds[i]], so PlantSlot2 holds plant 3.
    /// </summary>
    private static readonly int[] TeamIds = { 1, 2, 3, 4, 6 };
    // the first zombie comes 14.8 s after the Game scene loads: 8.8 s after Begin
    private const string ToFirstZombie = "wait 8.9";
    /// <summary>
    /// Zombies in a wave list come 10 s apart, so this wait, taken right after the first zombie,
    /// reaches the next one.
    /// </summary>
    private const string ToSecondZombie = "wait 10";
    // seeds for what a zombie leaving play drops: 1 gold, 2 nothing, 8 a sword, 18 a ruby

    // from the Menu, after the given commands, with the default team, up to the Level screen
    private static void ToLevel(params string[] menu)
    {
        // Starts at the Menu. The menu commands run before the team is set and Play is clicked, so
        // items bought or added here are part of the level.
        Play.Menu();
        Play.Do(menu);
        Play.Team(TeamIds);
        Play.Do("MenuMN PlayClick");
    }

    // opens Game with the given wave list (none: the level's own), up to after 3-2-1-Go
    private static void Begin(params int[] waves)
    {
        // Waves must run after the Game scene loads and before the first zombie is taken from the
        // list. The 6 s wait covers the countdown, which the first test sees still on "3" at 1.2
        // s.
        Play.Do("scene Game");
        Waves(waves);
        Play.Do("wait 6");
    }

    private static void Waves(params int[] waves)
    {
        // With no waves given, the private list is left as the level set it. Otherwise it is
        // replaced, so Begin(3, 5) gives exactly two zombies: 3, then 5.
        if (waves.Length > 0)
        {
            typeof(PlayManager).GetField("zombiesData", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(PlayManager.instance, new List<int>(waves));
        }
    }

    /// <summary>
    /// GameObject.Find returns only active objects. Active therefore reports false both for a
    /// hidden object and for one destroyed by play.
    /// </summary>
    private static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    private static PlantBase[] Plants()
    {
        return PlayManager.instance.GetComponentsInChildren<PlantBase>();
    }

    private static void Kill(string zombie, int seed)
    {
        // The seed is set just before the damage, so the drop roll made as the zombie dies is
        // fixed; 1000 damage kills it in one hit.
        UnityEngine.Random.InitState(seed);
        Find(zombie).SendMessage("TakenDamage", 1000f);
        Play.Do("wait 0.02");
    }

    // puts the zombie just in front of the house of its lane
    private static void ToHouse(string zombie, int seed = 1)
    {
        GameObject go = Find(zombie);
        UnityEngine.Random.InitState(seed);
        // Moves only x to -4, keeping the lane's y. The short wait lets the house contact take a
        // heart and remove the zombie, which may drop loot under the seed.
        go.transform.position = new Vector3(-4f, go.transform.position.y, 0);
        Play.Do("wait 0.04");
    }

    private static void Drag(string down, string drag, string up, Vector3 at)
    {
        // The invariant culture keeps a dot as the decimal sign: (2, -1.6) becomes "mouse 2 -1.6"
        // in any locale. The steps run in order: press, move the pointer, drag, release.
        Play.Do(down, string.Format(CultureInfo.InvariantCulture, "mouse {0} {1}", at.x, at.y), drag, up);
    }

    private static void UseItem(int slot, Vector3 at)
    {
        Drag("PlayManager ItemSkillDown " + slot, "PlayManager ItemSkillDrag", "PlayManager ItemSkillUP", at);
    }

    private static void PlantAt(int slot, Vector3 at)
    {
        Drag("PlayManager ItemPlantClick " + slot, "PlayManager ItemPlantDrag", "PlayManager ItemPlantUp", at);
    }

    private static bool Active(string name)
    {
        return Find(name) != null;
    }

    [Fact]
    public void LevelStartsWithTheTeamTheMapTheWaveCountAndTheBattleItems()
    {
        // Adds items 0 to 3 to the battle items before Play. The level shows three item slots.
        ToLevel("MenuMN ButtonItemClick", "MenuMN ItemClick 0", "MenuMN AddClick", "MenuMN ItemClick 1", "MenuMN AddClick",
            "MenuMN ItemClick 2", "MenuMN AddClick", "MenuMN ItemClick 3", "MenuMN AddClick");
        // At 1.2 s the countdown shows "3" and the zombie counter is still hidden. The 4.8 s wait
        // then brings the total to the same 6 s that Begin uses.
        Play.Do("scene Game", "wait 1.2");
        Assert.True(Active("3"));
        Assert.False(Active("txtZombie"));
        Play.Do("wait 4.8");

        PlayerData data = Play.Save();
        for (int i = 0; i < 5; i++)
        {
            PlantData plant = data.cay[TeamIds[i]];
            ItemPlantPlay slot = Play.Get<ItemPlantPlay>("PlantSlot" + i);
            Assert.Equal("" + plant.SoLaCay, Play.Text("Slot " + (i + 1)));
            Assert.Equal("plant" + plant.id, slot.image.sprite.name);
            Assert.Equal(plant.DelayItem, slot.time);
        }
        string map = Play.Get<SpriteRenderer>("Map").sprite.name;
        Assert.StartsWith("map", map);
        // The tile sprite shares the map sprite's suffix: map "map2" would need tile "odat2".
        Assert.Equal("odat" + map.Substring(3), Play.Get<SpriteRenderer>("Odat9").sprite.name);
        Assert.Equal("Level 1", Play.Text("txtTime"));
        Assert.Equal("15", Play.Text("txtLeaf"));
        Assert.True(Active("Heart1") && Active("Heart2") && Active("Heart3"));
        Assert.False(Active("LetGo"));
        // With the level's own wave list, 14 zombies remain before the first one appears.
        Assert.Equal("14", Play.Text("txtZombie"));
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal("item" + i, Play.Get<ItemPlantPlay>("ItemSlot" + i).image.sprite.name);
            Assert.Equal("1", Play.Text("ItemSlot " + (i + 1)));
        }
    }

    [Fact]
    public void APlantDraggedOntoATileStandsThereWithItsStatsFromTheSave()
    {
        ToLevel();
        PlayerData data = Play.Save();
        // Changes plant 3's level and points in the save before Begin, so the planted copy reads
        // the changed stats. They give 39 damage and 195 HP.
        data.cay[3].level = 2;
        data.cay[3].pointAtk = 1;
        data.cay[3].pointHP = 1;
        PlayerPrefs.SetString(Utils.PREF_DATA, JsonUtility.ToJson(data));
        Begin();

        Play.Plant(2, 8);

        PlantBase plant = Play.Get<PlantBase>("Plant3(Clone)");
        Assert.Equal(new Vector3(-3.2f, -0.6f, 0), plant.transform.position);
        Assert.Equal("Hang3", plant.tag);
        Assert.Equal(15, plant.Spine.GetComponent<MeshRenderer>().sortingOrder);
        Assert.Equal(39, plant.damage);
        Assert.Equal(195, plant.MaxHP);
        Assert.Equal(195, plant.hp);
        Assert.Equal(data.cay[3].DelayAttack, plant.cooldown);
        // 15 leaves at the start minus this plant's cost leaves 8. Planting also disables the
        // tile's collider and starts the slot's cooldown.
        Assert.Equal("8", Play.Text("txtLeaf"));
        Assert.True(Play.Get<ItemPlantPlay>("PlantSlot2").isCoolDown());
        Assert.False(Play.Get<CircleCollider2D>("Odat8").enabled);
        Assert.Equal(11, Play.Save().kinhNghiem);
    }

    [Fact]
    public void NothingIsPlantedInCooldownOnATakenTileOffATileOrWithTooFewLeaves()
    {
        Play.Game();
        // Slot 0 costs 6 here: 15 leaves become 9.
        Play.Plant(0, 0);
        Assert.Equal("9", Play.Text("txtLeaf"));

        // Each try below fails for its own reason: slot 0 is cooling down, tile 0 is taken, x 1.5
        // is on no tile, and slot 4 costs more than 9 leaves. Only the last one sets the "het"
        // trigger.
        Play.Plant(0, 1);
        Play.Plant(1, 0);
        PlantAt(1, new Vector3(1.5f, 0, 0));
        Play.Plant(4, 2);

        Assert.Equal("het", Play.Get<Animator>("LimitCheck").lastTrigger);
        Assert.Single(Plants());
        Assert.Equal("9", Play.Text("txtLeaf"));
        Assert.False(Play.Get<ItemPlantPlay>("PlantSlot1").isCoolDown());
        Assert.Equal(11, Play.Save().kinhNghiem);
    }

    [Fact]
    public void ALeafFallsEvery8SecondsAndTappingItGivesFiveLeavesOnce()
    {
        Play.Game();
        // At 8.7 s no leaf has spawned; it is falling by 8.9 s and still above y 2.7 a second
        // later.
        Play.Do("wait 8.7");
        Assert.False(Active("Leaf(Clone)"));
        Play.Do("wait 0.2", "wait 1");
        Assert.True(Play.Get<Transform>("Leaf(Clone)").position.y < 2.7f);

        // Two taps give 5 leaves once: 15 + 5 = 20.
        Play.Do("Leaf(Clone) OnMouseDown", "Leaf(Clone) OnMouseDown", "wait 0.3");

        Assert.Equal("20", Play.Text("txtLeaf"));
        Assert.False(Active("Leaf(Clone)"));
        Assert.Equal(1, Play.Save().kinhNghiem);
    }

    [Fact]
    public void ATappedRubyOrItemJoinsTheLevelsLoot()
    {
        ToLevel();
        // Three more zombies wait in the list, so killing the first two doesn't win. Seed 18 drops
        // a ruby and seed 8 a sword.
        Begin(0, 1, 0, 0, 0);
        Play.Do(ToFirstZombie, ToSecondZombie);
        Kill("Zombie0(Clone)", 18);
        Kill("Zombie1(Clone)", 8);

        // closeClick opens the pause, whose texts sum up the level's loot so far.
        Play.Do("Ruby(Clone) OnMouseDown", "Item(Clone) OnMouseDown", "wait 0.4", "PlayManager closeClick");

        Assert.Equal("x1", Play.Text("txtQuitRuby"));
        Assert.Equal("x1", Play.Text("txtQuitKiem"));
        Assert.Equal("x0", Play.Text("txtQuitGold"));
        PlayerData data = Play.Save();
        Assert.Equal(1, data.SoRuby);
        // The tapped sword raises the saved count of item 1 to 2.
        Assert.Equal(2, data.storeItems[1].soluong);
        Assert.Equal(2, data.kinhNghiem);
    }

    [Fact]
    public void ZombiesComeInTheOrderOfTheWaveListAndWalkLeft()
    {
        ToLevel();
        Begin(3, 5);
        Assert.Equal("2", Play.Text("txtZombie"));

        Play.Do(ToFirstZombie);
        GameObject first = Find("Zombie3(Clone)");
        Assert.False(Active("Zombie5(Clone)"));
        Assert.Equal("1", Play.Text("txtZombie"));
        // The zombie's tag with its first four characters cut names its lane point: "Hang3" would
        // give "SwampPoint3".
        Vector3 lane = Find("SwampPoint" + first.tag.Substring(4)).transform.position;
        Assert.Equal(lane.y, first.transform.position.y);
        float x = first.transform.position.x;
        Play.Do("wait 1");
        Assert.True(first.transform.position.x < x);

        Play.Do(ToSecondZombie);
        Assert.True(Active("Zombie5(Clone)"));
        Assert.Equal("0", Play.Text("txtZombie"));
    }

    [Fact]
    public void KillingTheLastZombieWinsUnlocksTheNextLevelAndSavesTheLoot()
    {
        ToLevel();
        // Seed 18 makes the first zombie drop a ruby, and seed 2 makes the last one drop nothing.
        // The win then shows one ruby and no gold.
        Begin(0, 1);
        Play.Do(ToFirstZombie);
        Kill("Zombie0(Clone)", 18);
        Assert.True(Active("Boom(Clone)"));
        Play.Do("Ruby(Clone) OnMouseDown", "wait 0.4", ToSecondZombie);
        Kill("Zombie1(Clone)", 2);

        Assert.True(Play.Shown("GameWin"));
        Assert.Equal("x1", Play.Text("txtRuby"));
        Assert.Equal("x0", Play.Text("txtGold"));
        Assert.Equal(0, Time.timeScale);
        // Winning level index 0 unlocks 2. After NextClick, GAME_LEVEL 1 shows as "Level 2", so
        // the index is zero-based.
        Assert.Equal(2, PlayerPrefs.GetInt(Utils.PREF_LEVEL_UNLOCK));
        Assert.Equal(1, Play.Save().SoRuby);

        Play.Do("PlayManager NextClick");
        Assert.Equal(1, Utils.GAME_LEVEL);
        Assert.Equal("Level 2", Play.Text("txtTime"));
        Assert.False(Play.Shown("GameWin"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void WinningTheLastOrAnOlderLevelUnlocksNothing()
    {
        Play.Menu();
        // MAX_GAME_LEVEL - 1 is the last index. Winning it leaves the unlock at the maximum.
        PlayerPrefs.SetInt(Utils.PREF_LEVEL_UNLOCK, Utils.MAX_GAME_LEVEL);
        Utils.GAME_LEVEL = Utils.MAX_GAME_LEVEL - 1;
        Play.Team(TeamIds);
        Play.Do("MenuMN PlayClick");
        Begin(0);
        Play.Do(ToFirstZombie);
        Kill("Zombie0(Clone)", 2);
        Assert.True(Play.Shown("GameWin"));
        Assert.Equal(Utils.MAX_GAME_LEVEL, PlayerPrefs.GetInt(Utils.PREF_LEVEL_UNLOCK));

        Play.Do("PlayManager WindMenuClick");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);

        // Index 3 is below an unlock of 50, so winning it leaves 50 in place. The Game scene is
        // loaded straight from the Menu here.
        PlayerPrefs.SetInt(Utils.PREF_LEVEL_UNLOCK, 50);
        Utils.GAME_LEVEL = 3;
        Begin(0);
        Play.Do(ToFirstZombie);
        Kill("Zombie0(Clone)", 2);
        Assert.True(Play.Shown("GameWin"));
        Assert.Equal(50, PlayerPrefs.GetInt(Utils.PREF_LEVEL_UNLOCK));

        Play.Do("PlayManager ReplayClick");
        // ReplayClick keeps GAME_LEVEL 3, which shows as "Level 4".
        Assert.Equal("Level 4", Play.Text("txtTime"));
        Assert.False(Play.Shown("GameWin"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void AZombieAtTheHouseTakesAHeart()
    {
        Play.Game();
        Play.Do(ToFirstZombie);

        ToHouse("Zombie0(Clone)");

        // The heart goes from the right: Heart3 first.
        Assert.False(Active("Zombie0(Clone)"));
        Assert.True(Active("Heart1") && Active("Heart2"));
        Assert.False(Active("Heart3"));
        Assert.False(Play.Shown("GameOver"));
    }

    [Fact]
    public void TheLastHeartShowsTheGameOverAndSavesTheLoot()
    {
        ToLevel();
        // Five zombies, so losing three hearts ends the game before the list runs out. Seed 1
        // drops gold, which is tapped, and seed 2 drops nothing.
        Begin(0, 1, 0, 0, 0);
        Play.Do(ToFirstZombie);
        ToHouse("Zombie0(Clone)", 1);
        Play.Do("Gold(Clone) OnMouseDown", "wait 0.4", ToSecondZombie);
        ToHouse("Zombie1(Clone)", 2);
        Play.Do(ToSecondZombie);
        ToHouse("Zombie0(Clone)", 2);

        Assert.True(Play.Shown("GameOver"));
        Assert.False(Active("Heart1"));
        Assert.Equal(0, Time.timeScale);
        int gold = Play.Save().vang;
        // The gold drop is random within 10 to 24, so the test checks that the text agrees with
        // the saved value.
        Assert.InRange(gold, 10, 24);
        Assert.Equal("x" + gold, Play.Text("txtGoGold"));
        Assert.False(Play.Shown("GameWin"));

        // GOReplayClick restores all hearts and sets the time scale back to 1.
        Play.Do("PlayManager GOReplayClick");
        Assert.True(Active("Heart3"));
        Assert.False(Play.Shown("GameOver"));
        Assert.Equal(1, Time.timeScale);
        Play.Do("PlayManager GOMainMenuClick");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AShieldDroppedOnALaneBoostsItsPlantsAndIsSpent()
    {
        ToLevel("MenuMN ButtonItemClick", "MenuMN ItemClick 0", "MenuMN AddClick");
        // and a horn, which the first save has none of
        Play.Edit(d => { d.stackItems[4].soluong = 1; d.SoItem++; });
        Begin();
        // Plants 2 and 1 stand in different lanes. The shield must boost only the lane it is
        // dropped on.
        Play.Plant(0, 4);
        Play.Plant(1, 0);
        PlantBase lane1 = Play.Get<PlantBase>("Plant2(Clone)");
        PlantBase lane2 = Play.Get<PlantBase>("Plant1(Clone)");

        UseItem(0, lane1.transform.position);
        Play.Do("wait 1");

        Assert.Equal(lane1.MaxHP * 0.2f, lane1.hpBoots);
        Assert.Equal(0, lane2.hpBoots);
        // the horn, now in the first slot
        UseItem(0, lane2.transform.position);
        Play.Do("wait 1");
        Assert.Equal((lane2.damage * 15 / 100, lane2.MaxHP * 15 / 100), (lane2.attackBoots, lane2.hpBoots));
        PlayerData data = Play.Save();
        Assert.Equal(0, data.stackItems[0].soluong);
        Assert.Equal(0, data.SoItem);
        // Both items are used up and the slot is hidden. The XP reaches 42 from planting and using
        // items.
        Assert.Equal(42, data.kinhNghiem);
        Assert.False(Active("ItemSlot0"));

        // the boosts last 15 s
        Play.Do("wait 15");
        // 15 s after the 1 s wait, the boosts are back to 0: 16 s have passed since the horn and
        // 17 s since the shield.
        Assert.Equal((0f, 0f, 0f), (lane1.hpBoots, lane2.attackBoots, lane2.hpBoots));
    }

    [Fact]
    public void SwordPotionAndFreezeActWhereDroppedAndAreKeptWhenDroppedOnNothing()
    {
        ToLevel("MenuMN ButtonItemClick", "MenuMN ItemClick 1", "MenuMN AddClick", "MenuMN ItemClick 2", "MenuMN AddClick",
            "MenuMN ItemClick 3", "MenuMN AddClick");
        Begin();
        Play.Plant(0, 0);
        PlantBase plant = Play.Get<PlantBase>("Plant1(Clone)");

        // This point hits neither a plant nor a zombie, so the sword is not spent: one is still in
        // the save and the XP is unchanged.
        UseItem(0, new Vector3(2f, -1.6f, 0));
        Assert.Equal(1, Play.Save().stackItems[1].soluong);
        Assert.Equal(11, Play.Save().kinhNghiem);

        UseItem(0, plant.transform.position);
        Play.Do("wait 1");
        Assert.Equal(plant.damage * 0.2f, plant.attackBoots);

        Play.Do("Plant1(Clone) OnMouseDown", "Plant1(Clone) OnMouseDown", "Plant1(Clone) OnMouseDown");
        UseItem(0, plant.transform.position);
        Play.Do("wait 6");
        // The potion heals 10 % of MaxHP on top of the hp the plant had, which was 15 below MaxHP.
        Assert.Equal(plant.MaxHP - 15 + plant.MaxHP * 0.1f, plant.hp);

        Play.Do("wait 2");
        Transform zombie = Play.Get<Transform>("Zombie0(Clone)");
        // The freeze is dropped on the zombie. After 0.6 s the zombie holds its x for a full
        // second.
        UseItem(0, zombie.position);
        Play.Do("wait 0.6");
        float x = zombie.position.x;
        Play.Do("wait 1");
        Assert.Equal(x, zombie.position.x);

        PlayerData data = Play.Save();
        Assert.Equal(new[] { 0, 0, 0, 0, 0 }, data.stackItems.ConvertAll(i => i.soluong));
        Assert.Equal(0, data.SoItem);
        Assert.Equal(41, data.kinhNghiem);
        // the sword lasts 15 s
        Play.Do("wait 6");
        Assert.Equal(0, plant.attackBoots);
    }

    [Fact]
    public void PauseShowsAndSavesTheLootAndStopsTime()
    {
        ToLevel();
        Begin(0, 1);
        Play.Do(ToFirstZombie, ToSecondZombie);
        // Seed 1 makes Zombie1 drop gold. Zombie0 stays alive, so the pause can be checked against
        // a moving zombie.
        Kill("Zombie1(Clone)", 1);
        Play.Do("Gold(Clone) OnMouseDown", "wait 0.4");
        Transform zombie = Play.Get<Transform>("Zombie0(Clone)");

        Play.Do("PlayManager closeClick");
        float x = zombie.position.x;
        Play.Do("wait 1");

        Assert.True(Play.Shown("QuitGame"));
        Assert.Equal(0, Time.timeScale);
        // Time scale 0 stops the zombie while the pause is shown. After PauseCloseClick it walks
        // left again.
        Assert.Equal(x, zombie.position.x);
        int gold = Play.Save().vang;
        Assert.InRange(gold, 10, 24);
        Assert.Equal("x" + gold, Play.Text("txtQuitGold"));

        Play.Do("PlayManager PauseCloseClick", "wait 1");
        Assert.False(Play.Shown("QuitGame"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(zombie.position.x < x);

        // the win after the pause saves the loot once
        Kill("Zombie0(Clone)", 2);
        // The win after the pause shows and saves the same gold as the pause, not twice as much.
        Assert.Equal("x" + gold, Play.Text("txtGold"));
        Assert.Equal(gold, Play.Save().vang);
    }

    [Fact]
    public void PauseReplayRestartsTheLevelAndPauseMenuLeavesIt()
    {
        Play.Game();
        Play.Plant(0, 0);
        PlayManager first = PlayManager.instance;

        // PauseReplayClick reloads Game with a new PlayManager, so the leaves are back to 15 and
        // time runs.
        Play.Do("PlayManager closeClick", "PlayManager PauseReplayClick");
        Assert.NotSame(first, PlayManager.instance);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Equal("15", Play.Text("txtLeaf"));
        Assert.Equal(1, Time.timeScale);

        Play.Do("PlayManager closeClick", "PlayManager PauseMenuClick");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TheWinVideoGives25DiamondsAfterWaitingInRealTime()
    {
        ToLevel();
        Begin(0);
        Play.Do(ToFirstZombie);
        Kill("Zombie0(Clone)", 2);
        int diamonds = Play.Save().kimCuong;

        Play.Do("PlayManager ShowRewardDialog");
        Assert.True(Play.Shown("RewardDialog"));
        // The win has set the time scale to 0, so these waits pass while game time is stopped. Ok
        // closes the dialog at once, and the reward is still missing at 0.84 s.
        Play.Do("PlayManager RewardDialogOk", "wait 0.84");
        Assert.False(Play.Shown("RewardDialog"));
        Assert.False(Play.Shown("RewardHasRuby"));
        Play.Do("wait 0.06");

        // By 0.9 s the reward has arrived: 25 diamonds are added to the save and the reward panel
        // is shown.
        Assert.Equal("x25", Play.Text("txtDiamon"));
        Assert.Equal(diamonds + 25, Play.Save().kimCuong);
        Assert.True(Play.Shown("RewardHasRuby"));
    }

    [Fact]
    public void WithNoVideoLoadedTheTryLaterDialogShows()
    {
        Play.Game();
        // The video ad is shown once up front. After that, Ok leads to the try-later dialog and
        // gives no diamonds.
        RewardBasedVideoAd.Instance.Show();
        int diamonds = Play.Save().kimCuong;

        Play.Do("PlayManager ShowRewardDialog", "PlayManager RewardDialogOk", "wait 1");

        Assert.True(Play.Shown("RewarDialogDontLoad"));
        Assert.False(Play.Shown("RewardHasRuby"));
        Assert.Equal(diamonds, Play.Save().kimCuong);
    }
}
