/*
 * Keeps one persistent rewarded-video loader that preloads an ad at start only while today's watch
 * allowance remains, resetting that allowance to 10 when the stored day of month changes.
 * ShowVideo hooks the ad's started, closed and rewarded events for one showing; the rewarded event
 * raises a flag and uses one view of the allowance, and the close handler unhooks everything,
 * preloads the next ad while allowance remains and, if the flag is set, grants rubies through the
 * menu or play manager chosen by scene.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;



public class RewardVideoAd : MonoBehaviour
{
    public static RewardVideoAd instance = null;
    private string IdRewardedVideoAndroid = "YOUR_ANDROID_REWARDED_AD_UNIT_ID";

    private string IdRewardedVideoIOs;
    public RewardBasedVideoAd rewardBasedVideoAd;

    /// <summary>
    /// Reads the remaining daily allowance from PlayerPrefs; GetInt gives 0 when the key is
    /// missing.
    /// </summary>
    int totalWatchDay
    {
        get {
            if (!PlayerPrefs.HasKey("totalWatchDay"))
            {
                PlayerPrefs.SetInt("totalWatchDay", 0);
            }
            return PlayerPrefs.GetInt("totalWatchDay");
        }
        set
        {
            PlayerPrefs.SetInt("totalWatchDay",value);
        }
    }
    int rewardDayNow
    {
        get
        {
            if (!PlayerPrefs.HasKey("rerwardDayNow"))
            {
                PlayerPrefs.SetInt("rerwardDayNow", 0);
            }
            return PlayerPrefs.GetInt("rerwardDayNow");
        }
        set
        {
            PlayerPrefs.SetInt("rerwardDayNow", value);
        }
    }

    int scene;
    bool checkHasReward;
    private void Awake()
    {
        this.rewardBasedVideoAd = RewardBasedVideoAd.Instance;
        // The first instance becomes the shared one and later copies destroy their object, so
        // scene reloads keep one loader.
        if (instance == null)
        {
            instance = this;
        }else if (instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }
    // Start is called before the first frame update
    void Start()
    {
        // Only the day of the month is compared: stored 5 and today 6 resets the allowance to 10,
        // records 6 and preloads.
        if(rewardDayNow != DateTime.Now.Day)
        {
            totalWatchDay = 10;
            rewardDayNow = DateTime.Now.Day;
            RequestRewardedVideo();
        }else if(rewardDayNow == DateTime.Now.Day && totalWatchDay >0)
        {
            RequestRewardedVideo();
        }
    }

    private void RequestRewardedVideo() {

        string adUnitId = IdRewardedVideoAndroid;
        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideoAd.LoadAd(request, adUnitId);
    }

    public void ShowVideo()
    {
        // Handlers are added per showing and removed in OnAdClose; a show with no ad loaded never
        // closes, so any left from it are removed first and they do not stack across repeated shows.
        this.rewardBasedVideoAd.OnAdStarted -= this.OnAdStart;
        this.rewardBasedVideoAd.OnAdClosed -= this.OnAdClose;
        this.rewardBasedVideoAd.OnAdRewarded -= this.OnAdReward;
        this.rewardBasedVideoAd.OnAdStarted += this.OnAdStart;
        this.rewardBasedVideoAd.OnAdClosed += this.OnAdClose;
        this.rewardBasedVideoAd.OnAdRewarded += this.OnAdReward;
        this.rewardBasedVideoAd.Show();
        checkHasReward = false;
    }
    public void ShowVideo(int scene)
    {
        this.scene = scene;
        ShowVideo();
    }

    private void OnAdStart(object sender, EventArgs eventArgs) {

    }
    private void OnAdClose(object sender, EventArgs eventArgs) {
        this.rewardBasedVideoAd.OnAdStarted -= this.OnAdStart;
        this.rewardBasedVideoAd.OnAdClosed -= this.OnAdClose;
        this.rewardBasedVideoAd.OnAdRewarded -= this.OnAdReward;

        if (totalWatchDay > 0) {
            RequestRewardedVideo();
        }

        if (checkHasReward) {
            switch (scene)
            {
                case 0:
                    {
                        MenuMN.instance.IncreateRuby();
                        break;
                    }
                case 1:
                    {
                        PlayManager.instance.IncreateRuby();
                        break;
                    }
                default:
                    break;
            }
            
        }
    }
    private void OnAdReward(object sender, EventArgs eventArgs) {
        checkHasReward = true;
        totalWatchDay--;
    }
}
