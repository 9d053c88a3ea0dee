/*
 * Checks the first tap on the Loading screen: 5.2 seconds later the default save holds sixteen
 * plants, store counts 1,1,1,1,0 and five stack slots, the default prefs are set, the Menu scene
 * is active and a full-screen ad has been shown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LoadingTest
{
    [Fact]
    public void TapMakesTheDefaultSaveAndOpensTheMenu()
    {
        Play.Start();
        Play.Do("LoadingMN TapClick", "wait 5.2");

        PlayerData data = Play.Save();
        Assert.Equal(16, data.cay.Count);
        Assert.Equal("Red Blood", data.cay[3].name);
        Assert.Equal(new[] { 1, 1, 1, 1, 0 }, data.storeItems.ConvertAll(i => i.soluong));
        Assert.Equal(5, data.stackItems.Count);
        Assert.Equal(1, PlayerPrefs.GetInt(Utils.PREF_LEVEL_UNLOCK));
        Assert.Equal(10, PlayerPrefs.GetInt(Utils.PREF_NANG_LUONG));
        Assert.Equal(1, PlayerPrefs.GetInt(Utils.KEY_MUSIC));
        Assert.Equal("Start", PlayerPrefs.GetString("menu_start"));
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.Contains("full-screen ad shows", Play.Screen.ToString());
    }
}
