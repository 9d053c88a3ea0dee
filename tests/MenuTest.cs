/*
 * Drives the Menu scene through Play's command lines and checks both the UI text and the save that
 * Play.Save reads back from PlayerPrefs. Most tests begin at Play.Menu, a fresh first run past the
 * tap, and change the save through Play.Edit; tests that check text built at scene start then
 * reload with "scene Menu". The helpers find objects below a root by name, including inactive
 * ones, read shop cards and slot counts, and print the saved offers compactly. Random.InitState(1)
 * before a refresh makes the new offers match those of the first run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTest
{
    // the game started again on the same device: a new world, the save kept
    static void Relaunch()
    {
        // Play.Start also calls PlayerPrefs.DeleteAll and resets the seed; this does not, so the
        // save and keys such as the reward day carry over, and the short wait lets the Loading
        // scene run its start.
        StandIn.Reset();
        Scenes.Install();
        Play.Do("scene Loading", "wait 0.02");
    }

    static GameObject Part(GameObject root, string name)
    {
        // Depth-first search in child order below root, root itself excluded; walking transforms
        // also finds inactive objects that GameObject.Find skips, which the activeSelf checks
        // need. It returns the first match, or null when no descendant has the name.
        for (int i = 0; i < root.transform.childCount; i++)
        {
            GameObject child = root.transform.GetChild(i).gameObject;
            GameObject found = child.name == name ? child : Part(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    static GameObject Part(string root, string name)
    {
        // The root itself must be active, since GameObject.Find locates it.
        return Part(GameObject.Find(root), name);
    }

    static string Count(string slot)
    {
        // Text of the count label on the ItemShop of a slot named like "store 0" or "stack 1".
        return Play.Get<ItemShop>(slot).txtCount.text;
    }

    static List<ShopCard> Cards()
    {
        // Cards in their order under Content; the tests index them in the same order as the saved
        // offers, so card 0 is offer 0.
        Transform content = Part("ShopMN", "Content").transform;
        return Enumerable.Range(0, content.childCount).Select(i => content.GetChild(i).GetComponent<ShopCard>()).ToList();
    }

    // each offer as item/type (0 diamonds, 1 gold) x count left
    static string Offers()
    {
        // Reads the save, not the cards, so it checks what the shop wrote to PlayerPrefs.
        return string.Join(" ", Play.Save().ItemShops.Select(o => o.ItemID + "/" + o.Type + "x" + o.Sll));
    }

    [Fact]
    public void SplashShowsTheEnglishLogoAndTapHint()
    {
        Play.Start();
        Play.Do("wait 0.02");

        // With Play.Start's default en_US LANG only the English logo and hint are active; Part is
        // needed because the other two are inactive.
        Assert.True(Part("LoadingMN", "logo").activeSelf);
        Assert.True(Part("LoadingMN", "tap").activeSelf);
        Assert.False(Part("LoadingMN", "logo_tv").activeSelf);
        Assert.False(Part("LoadingMN", "tap_tv").activeSelf);
    }

    [Fact]
    public void VietnameseSystemShowsVietnameseSplashAndMenuStrings()
    {
        // LANG decides the language at start; a vi_VN value turns on the _tv logo and hint
        // instead.
        Play.Start("vi_VN.UTF-8");
        Play.Do("wait 0.02");
        Assert.True(Part("LoadingMN", "logo_tv").activeSelf);
        Assert.True(Part("LoadingMN", "tap_tv").activeSelf);
        Assert.False(Part("LoadingMN", "logo").activeSelf);
        Assert.False(Part("LoadingMN", "tap").activeSelf);

        // Goes on to the Menu and opens the plant and item screens so their labels can be read in
        // that language.
        Play.Do("LoadingMN TapClick", "wait 5.2", "MenuMN plantsClick true", "PlantInfoMN seletedItemPlant 3",
            "MenuMN ButtonItemClick");

        Assert.Equal("BĂT ĐẦU", Play.Text("menu_start"));
        Assert.Equal("Đồng Minh", Play.Text("menu_card_plant"));
        Assert.Equal("Hồng Hấp Huyết", Play.Text("txtPlantName"));
        Assert.Equal("Tấn công:30", Play.Text("txtTancong"));
        Assert.Equal("Sinh lực:150", Play.Text("txtSinhluc"));
        Assert.Equal("Khiên Chắn", Play.Text("txtTite"));
        Assert.Equal("Sử dụng:0/10", Play.Text("txtXuatTran"));
        Assert.StartsWith("Vật phẩm của hàng:", Play.Text("numberItem"));
    }

    [Fact]
    public void HeaderShowsTheSave()
    {
        Play.Menu();
        // Level 1 is shown as "2" and kinhNghiem 61 as 50%; energy is shown from its own
        // PlayerPrefs key, not from the save.
        Play.Edit(d => { d.ten = "Ann"; d.level = 1; d.kinhNghiem = 61; d.kimCuong = 7; d.vang = 300; });
        PlayerPrefs.SetInt(Utils.PREF_NANG_LUONG, 33);
        // Reloading the Menu makes the header read the edited save and key.
        Play.Do("scene Menu");

        Assert.Equal("Ann", Play.Text("txtName"));
        Assert.Equal("2", Play.Text("txtLevel"));
        Assert.Equal("50%", Play.Text("txtPecent"));
        Assert.Equal("33", Play.Text("txtEng"));
        Assert.Equal("7", Play.Text("txtRuby"));
        Assert.Equal("300", Play.Text("txtGold"));
    }

    [Fact]
    public void EnergyGrowsByFiveEvery300SecondsOnlyBelow50()
    {
        Play.Menu();
        // From 48 one 300-second tick adds 5, giving 53 even though that passes 50; the next tick
        // adds nothing because 53 is not below 50.
        PlayerPrefs.SetInt(Utils.PREF_NANG_LUONG, 48);

        Play.Do("wait 300");
        Assert.Equal(53, PlayerPrefs.GetInt(Utils.PREF_NANG_LUONG));
        Assert.Equal("53", Play.Text("txtEng"));

        Play.Do("wait 300");
        Assert.Equal(53, PlayerPrefs.GetInt(Utils.PREF_NANG_LUONG));
    }

    [Fact]
    public void PlantScreenShowsAPlantPicksItAndOpensItsPopups()
    {
        Play.Menu();
        // The argument indexes cay: 3 picks cay[3], Red Blood, whose box is Box4, so box names
        // count from 1.
        Play.Do("MenuMN plantsClick true", "PlantInfoMN seletedItemPlant 3");

        Assert.True(Play.Shown("PlantInfoMN"));
        // The label under Box16 reads 16, matching the sixteen plants of the default save.
        Assert.Equal("16", Part("Box16", "Box16").GetComponent<Text>().text);
        Assert.True(Part("Box4", "seleted").activeSelf);
        Assert.Equal("LV\n1", Play.Text("txtPlantLevel"));
        Assert.Equal("Red Blood", Play.Text("txtPlantName"));
        Assert.Equal("0%", Play.Text("txtProcess"));
        Assert.Equal("life steal 50% of damage deal.", Play.Text("txtContent"));
        Assert.Equal("Attack:30", Play.Text("txtTancong"));
        Assert.Equal("Hp:150", Play.Text("txtSinhluc"));
        Assert.Equal("0/1", Play.Text("txtPointAtk"));

        // setPlantAttack puts the selected plant in the team: isBattle is saved at once and its
        // box shows the attack mark.
        Play.Do("PlantInfoMN setPlantAttack");
        Assert.True(Play.Save().cay[3].isBattle);
        Assert.True(Part("Box4", "attack").activeSelf);

        // Index 0 opens the attack point popup; one point is expected to take attack from 30 to 33
        // while Hp stays 150.
        Play.Do("PlantInfoMN addPointClick 0");
        Assert.True(Play.Shown("AddPoint"));
        Assert.Equal("Attack: 30\nHp: 150", Play.Text("txtPointNow"));
        Assert.Equal("Attack: 33\nHp: 150", Play.Text("txtPointNext"));

        // The rune popup expects both stats raised by a fifth: 30 to 36 and 150 to 180.
        Play.Do("PlantInfoMN RubyAdd");
        Assert.True(Play.Shown("AddRune"));
        Assert.Equal("Attack: 36\nHp: 180", Play.Text("txtRuneNext"));
    }

    [Fact]
    public void PlantScreenShowsHealerLevelPointsAndRunesFromTheSave()
    {
        Play.Menu();
        // Level 1 with kinhNghiem 61 shows as level 2 at 50%, as in the header; pointHP 1 is shown
        // as 1/2 and slDa 2 lights the first two rune marks.
        Play.Edit(d => { d.cay[0].level = 1; d.cay[0].kinhNghiem = 61; d.cay[0].pointHP = 1; d.cay[0].slDa = 2; });
        // The plants screen opens on cay[0], which heals instead of attacking; index 1 opens the
        // point popup for Hp.
        Play.Do("scene Menu", "MenuMN plantsClick true", "PlantInfoMN addPointClick 1");

        Assert.Equal("LV\n2", Play.Text("txtPlantLevel"));
        Assert.Equal("50%", Play.Text("txtProcess"));
        Assert.Equal("Heal:15%", Play.Text("txtTancong"));
        Assert.Equal("Hp:192", Play.Text("txtSinhluc"));
        Assert.Equal("1/2", Play.Text("txtPointHp"));
        Assert.Equal(new[] { true, true, false, false, false },
            Enumerable.Range(0, 5).Select(i => Part("PlantInfoMN", "rune" + i).activeSelf));
        Assert.Equal("Attack: 15\nHp: 192", Play.Text("txtPointNow"));
        // One more Hp point is expected to add 12, from 192 to 204, with the heal value of 15 on
        // the Attack line.
        Assert.Equal("Attack: 15\nHp: 204", Play.Text("txtPointNext"));
    }

    [Fact]
    public void TeamHoldsAtMostFivePlantsAndUnpickingFreesAPlace()
    {
        Play.Menu();
        // Picks six plants; the sixth, 7, is refused because five are already in the team.
        Play.Team(1, 2, 3, 4, 6, 7);

        Assert.False(Play.Save().cay[7].isBattle);
        Assert.False(Part("Box8", "attack").activeSelf);
        Assert.Equal(5, Play.Save().cay.Count(c => c.isBattle));

        // Setting 6 again takes it out of the team, which frees the place that 7 then takes.
        Play.Do("PlantInfoMN seletedItemPlant 6", "PlantInfoMN setPlantAttack", "PlantInfoMN seletedItemPlant 7",
            "PlantInfoMN setPlantAttack");
        Assert.False(Play.Save().cay[6].isBattle);
        Assert.True(Play.Save().cay[7].isBattle);
        // Ids come back in cay order, so 7 ends up last.
        Assert.Equal(new[] { 1, 2, 3, 4, 7 }, Play.Save().cay.Where(c => c.isBattle).Select(c => c.id));
    }

    [Fact]
    public void PlayAsksForMorePlantsUntilTheTeamHasFive()
    {
        Play.Menu();
        Play.Team(1, 2, 3, 4);
        // With only four plants, Play opens the PlantQuest question and stays on Menu.
        Play.Do("MenuMN PlayClick");
        Assert.True(Play.Shown("PlantQuest"));
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);

        // No only closes the question.
        Play.Do("MenuMN PlantQuestNo");
        Assert.False(Play.Shown("PlantQuest"));

        // plantsClick false closes the plants screen first, so Yes is seen to open it again.
        Play.Do("MenuMN plantsClick false", "MenuMN PlayClick", "MenuMN PlantQuestYes");
        Assert.False(Play.Shown("PlantQuest"));
        Assert.True(Play.Shown("PlantInfoMN"));

        // Adding plant 6 makes five, and Play now loads the Level scene.
        Play.Do("PlantInfoMN seletedItemPlant 6", "PlantInfoMN setPlantAttack", "MenuMN PlayClick");
        Assert.Equal("Level", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ItemsMoveBetweenStoreAndBattleStackAndAreSaved()
    {
        Play.Menu();
        Play.Do("MenuMN ButtonItemClick");
        Assert.True(Play.Shown("ItemPopup"));
        // The default store holds one each of items 0 to 3 and none of item 4; the popup starts on
        // item 0, Shield.
        Assert.Equal(new[] { "1", "1", "1", "1", "0" }, Enumerable.Range(0, 5).Select(i => Count("store " + i)));
        Assert.Equal("Shield", Play.Text("txtTite"));
        Assert.Equal("Reduce 20% damage taken.", Play.Text("txtInfo"));

        // ItemClick selects a store slot and AddClick moves one of it to the stack slot of the
        // same index; SoItem counts the stack's total, here 1, as the Use label does.
        Play.Do("MenuMN ItemClick 1", "MenuMN AddClick");
        Assert.Equal("Sword", Play.Text("txtTite"));
        Assert.Equal("0", Count("store 1"));
        Assert.Equal("1", Count("stack 1"));
        Assert.Equal("Use: 1/10", Play.Text("txtXuatTran"));
        PlayerData data = Play.Save();
        Assert.Equal((0, 1, 1), (data.storeItems[1].soluong, data.stackItems[1].soluong, data.SoItem));

        // Removing moves it back and ItemClose hides the popup; the save shows the counts as they
        // were.
        Play.Do("MenuMN ItemStackClick 1", "MenuMN RemoveClick", "MenuMN ItemClose");
        Assert.Equal("1", Count("store 1"));
        Assert.Equal("0", Count("stack 1"));
        data = Play.Save();
        Assert.Equal((1, 0, 0), (data.storeItems[1].soluong, data.stackItems[1].soluong, data.SoItem));
        Assert.False(Play.Shown("ItemPopup"));
    }

    [Fact]
    public void BattleStackHoldsTenAndEmptySlotsCannotBePicked()
    {
        Play.Menu();
        // With twelve of item 0 the eleventh AddClick finds the stack full: only ten move and two
        // stay.
        Play.Edit(d => d.storeItems[0].soluong = 12);
        Play.Do("scene Menu", "MenuMN ButtonItemClick");
        for (int i = 0; i < 11; i++)
        {
            Play.Do("MenuMN AddClick");
        }

        Assert.Equal("2", Count("store 0"));
        Assert.Equal("10", Count("stack 0"));
        Assert.Equal("Use: 10/10", Play.Text("txtXuatTran"));
        Assert.Equal((2, 10, 10), (Play.Save().storeItems[0].soluong, Play.Save().stackItems[0].soluong, Play.Save().SoItem));

        // Store slot 4 and stack slot 2 are empty, so neither click changes the selection; the
        // title still shows item 0 and no selected mark is on.
        Play.Do("MenuMN ItemClick 4", "MenuMN ItemStackClick 2");
        Assert.Equal("Shield", Play.Text("txtTite"));
        Assert.False(Part("store 4", "seleted").activeSelf);
        Assert.False(Part("stack 2", "seleted").activeSelf);

        // Removing from the full stack frees a place: 9/10 and three back in store.
        Play.Do("MenuMN ItemStackClick 0", "MenuMN RemoveClick");
        Assert.Equal("Use: 9/10", Play.Text("txtXuatTran"));
        Assert.Equal(3, Play.Save().storeItems[0].soluong);
    }

    [Fact]
    public void ShopShowsOffersAndSellsOneForDiamonds()
    {
        Play.Menu();
        // 6 is enough for the first offer, item 1 for type 0 at price 5.
        Play.Edit(d => d.kimCuong = 6);
        Play.Do("MenuMN ShopOpenClick");

        Assert.True(Play.Shown("ShopMN"));
        Assert.Equal("1/0x3 3/1x3 1/1x2 3/0x2", Offers());
        // Prices pair with the offers: item 1 costs 5 for type 0 and 100 for type 1, item 3 costs
        // 10 and 200, so type 1 is twenty times type 0; 10/10 is the sum 3+3+2+2.
        Assert.Equal(new[] { "5", "200", "100", "10" }, Cards().Select(c => c.PriceText.text));
        Assert.Equal(new[] { "3", "3", "2", "2" }, Cards().Select(c => c.CountText.text));
        Assert.Equal("Items Shop: 10/10", Play.Text("numberItem"));

        // Buying the first card: 6 minus 5 leaves 1, store item 1 goes from 1 to 2, offer 0 from 3
        // to 2, and card and header update.
        Play.Do("ShopCard(Clone) BuyClick");
        PlayerData data = Play.Save();
        Assert.Equal(1, data.kimCuong);
        Assert.Equal(2, data.storeItems[1].soluong);
        Assert.Equal(2, data.ItemShops[0].Sll);
        Assert.Equal("2", Cards()[0].CountText.text);
        Assert.Equal("1", Play.Text("txtRuby"));

        Play.Do("MenuMN ShopCloseClick");
        Assert.False(Play.Shown("ShopMN"));
    }

    [Fact]
    public void ShopSellsForTwentyTimesThePriceInGoldAndNothingWithoutMoney()
    {
        Play.Menu();
        Play.Edit(d => { d.kimCuong = 4; d.vang = 399; });
        // With 4 kimCuong offer 0 at 5 is refused; offer 1 at 200 takes vang from 399 to 199, so
        // the second try at 200 is refused too.
        Play.Do("MenuMN ShopOpenClick", "ShopMN BuyClick 0", "ShopMN BuyClick 1", "ShopMN BuyClick 1");

        PlayerData data = Play.Save();
        Assert.Equal((4, 199), (data.kimCuong, data.vang));
        // Only store item 3 grew, from 1 to 2, and offer 1 fell to 2 left, making 9 in the shop.
        Assert.Equal(new[] { 1, 1, 1, 2, 0 }, data.storeItems.Select(i => i.soluong));
        Assert.Equal("1/0x3 3/1x2 1/1x2 3/0x2", Offers());
        Assert.Equal("199", Play.Text("txtGold"));
        Assert.Equal("Items Shop: 9/10", Play.Text("numberItem"));
    }

    [Fact]
    public void SoldOutOfferShowsSo()
    {
        Play.Menu();
        Play.Edit(d => d.kimCuong = 30);
        // Two buys of offer 3 at 10 each take 30 down to 10 and its count from 2 to 0; the short
        // wait lets the card redraw.
        Play.Do("MenuMN ShopOpenClick", "ShopMN BuyClick 3", "ShopMN BuyClick 3", "wait 0.1");

        // Only the sold-out card shows its SoldOut part, whose Sold out child holds the label.
        Assert.True(Part(Cards()[3].gameObject, "SoldOut").activeSelf);
        Assert.Equal("Sold out", Part(Cards()[3].gameObject, "Sold out").GetComponent<Text>().text);
        Assert.False(Part(Cards()[0].gameObject, "SoldOut").activeSelf);
        Assert.Equal(10, Play.Save().kimCuong);
    }

    [Fact]
    public void ShopTimerCountsDownAndRefreshesTheOffersAtZero()
    {
        Play.Menu();
        // A fresh shop timer starts at one hour and counts down a second for each second of play
        // time.
        Assert.Equal("Refesh:01:00:00", Play.Text("timeCounter"));
        Play.Do("wait 3");
        Assert.Equal("Refesh:00:59:57", Play.Text("timeCounter"));

        // Empties the offers and sets the stored counter to 2 seconds, so the reloaded shop is
        // empty and close to its refresh.
        Play.Edit(d => { d.ItemShops.Clear(); d.ItemShopCount = 0; });
        PlayerPrefs.SetInt(Utils.PREF_SAVE_TIME_COUNTER, 2);
        Play.Do("scene Menu");
        Assert.Empty(Cards());
        // ShopMN.Setup takes off the wall-clock seconds since the last tick: 0 or 1 here
        int left = int.Parse(Play.Text("timeCounter").Substring(Play.Text("timeCounter").Length - 2));
        // Seeding now makes the refreshed offers equal those that Play.Start's seed produced at
        // the first run.
        UnityEngine.Random.InitState(1);
        Play.Do("wait " + left);
        // At zero the label reads 00:00:00 but the offers are not made yet; the next second makes
        // them and restarts the hour.
        Assert.Equal("Refesh:00:00:00", Play.Text("timeCounter"));
        Assert.Empty(Cards());

        Play.Do("wait 1");
        Assert.Equal("Refesh:01:00:00", Play.Text("timeCounter"));
        Assert.Equal("1/0x3 3/1x3 1/1x2 3/0x2", Offers());
        // ItemShopCount holds the total left, 3+3+2+2.
        Assert.Equal(10, Play.Save().ItemShopCount);
        Assert.Equal(4, Cards().Count);
        Assert.Equal("Items Shop: 10/10", Play.Text("numberItem"));
        // the menu's next save keeps the timer's offers
        Play.Do("MenuMN ButtonItemClick", "MenuMN AddClick");
        Assert.Equal("1/0x3 3/1x3 1/1x2 3/0x2", Offers());
    }

    [Fact]
    public void PaidRefreshCostsFiveDiamondsOrShowsTheNoDiamondsDialog()
    {
        Play.Menu();
        // 4 kimCuong is below the refresh price of 5, and the emptied offers show whether a
        // refresh took place.
        Play.Edit(d => { d.kimCuong = 4; d.ItemShops.Clear(); d.ItemShopCount = 0; });
        Play.Do("MenuMN ShopOpenClick", "ShopMN ShowRefeshDialog");
        Assert.True(Play.Shown("RefeshDialog"));

        // Cancel only closes the dialog.
        Play.Do("ShopMN RefeshCancel");
        Assert.False(Play.Shown("RefeshDialog"));

        // Ok without enough leaves kimCuong and the empty offers as they were and swaps to the
        // no-diamonds dialog.
        Play.Do("ShopMN ShowRefeshDialog", "ShopMN RefeshOk");
        Assert.False(Play.Shown("RefeshDialog"));
        Assert.True(Play.Shown("RefeshNoRubyDialog"));
        Assert.Equal(4, Play.Save().kimCuong);
        Assert.Empty(Play.Save().ItemShops);
        Play.Do("RefeshNoRubyDialog OkClick");
        Assert.False(Play.Shown("RefeshNoRubyDialog"));

        Play.Edit(d => d.kimCuong = 7);
        // From 7 a refresh costs 5, leaving 2; the seed again gives the first run's offers and the
        // timer restarts at one hour.
        UnityEngine.Random.InitState(1);
        Play.Do("ShopMN ShowRefeshDialog", "ShopMN RefeshOk");
        Assert.Equal(2, Play.Save().kimCuong);
        Assert.Equal("2", Play.Text("txtRuby"));
        Assert.Equal("1/0x3 3/1x3 1/1x2 3/0x2", Offers());
        Assert.Equal(4, Cards().Count);
        Assert.Equal("Refesh:01:00:00", Play.Text("timeCounter"));
    }

    [Fact]
    public void SettingsFlipMusicAndSoundMutingTheirOwnSource()
    {
        Play.Menu();
        // Music plays on BgMusic and clicks on UISound; each switch is expected to mute only its
        // own source.
        AudioSource music = Play.Get<AudioSource>("BgMusic");
        AudioSource click = Play.Get<AudioSource>("UISound");
        Play.Do("MenuMN settingClick true");
        Assert.True(Play.Shown("SettingsUI"));
        Assert.True(Part("SettingsUI", "MusicOn").activeSelf);
        Assert.True(Part("SettingsUI", "SoundOn").activeSelf);

        Play.Do("SettingsUI SwipeMusicEvent");
        Assert.False(Part("SettingsUI", "MusicOn").activeSelf);
        // The switches store 1 for on and 0 for off, so KEY_MUSIC goes from 1 to 0.
        Assert.Equal(0, PlayerPrefs.GetInt(Utils.KEY_MUSIC));
        Assert.True(music.mute);
        Assert.False(click.mute);

        // Turning sound off and music back on leaves KEY_MUSIC 1 and KEY_SOUND 0.
        Play.Do("SettingsUI SwipeSoundEvent", "SettingsUI SwipeMusicEvent");
        Assert.False(Part("SettingsUI", "SoundOn").activeSelf);
        Assert.True(Part("SettingsUI", "MusicOn").activeSelf);
        Assert.Equal((1, 0), (PlayerPrefs.GetInt(Utils.KEY_MUSIC), PlayerPrefs.GetInt(Utils.KEY_SOUND)));
        Assert.False(music.mute);
        Assert.True(click.mute);

        Play.Do("SettingsUI OKCLick");
        Assert.False(Play.Shown("SettingsUI"));
    }

    [Fact]
    public void VideoRewardAddsFiftyDiamondsWithTheCongratulation()
    {
        Play.Menu();
        Play.Do("MenuMN videoClick true");
        Assert.True(Play.Shown("VideoPopup"));

        // A second after the watch the popup has closed and the reward is paid: 50 from the empty
        // default balance, with the RewardHasRuby popup and an AddRuby effect under MenuMN.
        Play.Do("MenuMN videoOkClick", "wait 1");
        Assert.False(Play.Shown("VideoPopup"));
        Assert.Contains("video plays", Play.Screen.ToString());
        Assert.Equal(50, Play.Save().kimCuong);
        Assert.Equal("50", Play.Text("txtRuby"));
        Assert.True(Play.Shown("RewardHasRuby"));
        Assert.NotNull(Part("MenuMN", "AddRuby(Clone)"));

        Play.Do("MenuMN RewardHasRuby_OK");
        Assert.False(Play.Shown("RewardHasRuby"));
    }

    [Fact]
    public void VideoAllowanceIsTenADayAndStartsAgainOnANewDayOnly()
    {
        Play.Menu();
        // a show with no video loaded leaves the next video one reward
        RewardBasedVideoAd.Instance.Show();
        // Across this watch and the next, after loading again, the balance reaches only 50, one
        // reward.
        Play.Do("MenuMN videoOkClick", "wait 1");
        RewardBasedVideoAd.Instance.LoadAd(new AdRequest.Builder().Build(), "");
        Play.Do("MenuMN videoOkClick", "wait 1");
        Assert.Equal(50, Play.Save().kimCuong);
        // Nine more watches make ten rewards of 50, 500 in all, and after the tenth no new video
        // is loaded.
        for (int i = 1; i < 10; i++)
        {
            Play.Do("MenuMN videoOkClick", "wait 1");
        }
        Assert.Equal(500, Play.Save().kimCuong);
        Assert.False(RewardVideoAd.instance.rewardBasedVideoAd.IsLoaded());

        // Marks today as the reward day with totalWatchDay 0, so a relaunch on the same day must
        // not renew the allowance.
        int today = DateTime.Now.Day;
        PlayerPrefs.SetInt("rerwardDayNow", today);
        PlayerPrefs.SetInt("totalWatchDay", 0);
        // uses up the video loaded at the first start; the ad service is one per process
        RewardBasedVideoAd.Instance.Show();
        // Same day: no video is loaded and totalWatchDay stays 0.
        Relaunch();
        Assert.False(RewardVideoAd.instance.rewardBasedVideoAd.IsLoaded());
        Assert.Equal(0, PlayerPrefs.GetInt("totalWatchDay"));

        // today % 28 + 1 is a valid day that never equals today, e.g. 28 gives 1 and 5 gives 6; on
        // a different day the relaunch renews the count to 10, stores today and loads a video.
        PlayerPrefs.SetInt("rerwardDayNow", today % 28 + 1);
        Relaunch();
        Assert.True(RewardVideoAd.instance.rewardBasedVideoAd.IsLoaded());
        Assert.Equal((10, today), (PlayerPrefs.GetInt("totalWatchDay"), PlayerPrefs.GetInt("rerwardDayNow")));
    }

    [Fact]
    public void HelpCardAndTopPopupsOpenAndClose()
    {
        Play.Menu();
        Play.Do("MenuMN HelpOpenClick");
        Assert.True(Play.Shown("HelpPopup"));
        Play.Do("MenuMN HelpCloseClick", "MenuMN OpenCardClick");
        Assert.False(Play.Shown("HelpPopup"));
        Assert.True(Play.Shown("CardPopup"));
        Play.Do("MenuMN OpenCardCloseClick", "MenuMN TopOpenClick");
        Assert.False(Play.Shown("CardPopup"));
        Assert.True(Play.Shown("Comming"));

        // The coming-soon notice hides itself after one second: still shown at 0.9, gone by 1.0.
        Play.Do("wait 0.9");
        Assert.True(Play.Shown("Comming"));
        Play.Do("wait 0.1");
        Assert.False(Play.Shown("Comming"));
    }

    [Fact]
    public void ExitAsksThenClosesOrOpensFinish()
    {
        Play.Menu();
        Play.Do("MenuMN closeClick");
        Assert.True(Play.Shown("ExitPopup"));
        // OpenExitClose only closes the popup; OpenExit loads the Finish scene.
        Play.Do("MenuMN OpenExitClose");
        Assert.False(Play.Shown("ExitPopup"));
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);

        Play.Do("MenuMN closeClick", "MenuMN OpenExit");
        Assert.Equal("Finish", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LabelsShowTheStoredStringOfTheirKey()
    {
        Play.Menu();
        // A string stored under a label's key replaces its text once the Menu loads again; the
        // other labels keep their English text.
        PlayerPrefs.SetString("menu_start", "Go on");
        Play.Do("scene Menu", "wait 0.02");

        Assert.Equal("Go on", Play.Text("menu_start"));
        Assert.Equal("Items", Play.Text("menu_card_item"));
        Assert.Equal("Reduce 20% damage taken.", Play.Text("menu_help_item_1"));
        Assert.Equal("Do you want to exit the game?", Play.Text("menu_exit_content"));
    }

    [Fact]
    public void FinishShowsAnAdThenQuitsAfterFiveSecondsWritingTheSave()
    {
        // Removes any PlayerPrefs.json from earlier runs, so only this quit can write the value
        // checked below.
        File.Delete("PlayerPrefs.json");
        Play.Menu();
        PlayerPrefs.SetInt(Utils.PREF_NANG_LUONG, 21);
        // Splitting on the ad message gives one more piece than the times it was printed, so the
        // piece counts before and after are compared.
        int ads = Play.Screen.ToString().Split("full-screen ad shows").Length;
        Play.Do("MenuMN OpenExit", "wait 0.02");

        Assert.Equal("Goodbye", Play.Text("finish_text"));
        Assert.Equal(ads + 1, Play.Screen.ToString().Split("full-screen ad shows").Length);
        // The quit comes at five seconds: not yet at 4.92, done by 5.02.
        Play.Do("wait 4.9");
        Assert.False(StandIn.Quitted);
        Play.Do("wait 0.1");
        Assert.True(StandIn.Quitted);
        // On quit the prefs are written to PlayerPrefs.json with the energy set above; the file is
        // removed again afterwards.
        Assert.Contains("\"PREF_NANG_LUONG\":21", File.ReadAllText("PlayerPrefs.json"));
        File.Delete("PlayerPrefs.json");
    }
}
