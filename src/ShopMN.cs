/*
 * Runs the item shop. Setup subtracts the time spent away from the saved refresh countdown, builds
 * one card per ItemShops entry and starts a one-second ticking coroutine. When the countdown
 * reaches zero, RefeshShop draws a new stock list and saves it. Methods that touch PlayerData load
 * it from PREF_DATA and write it back rather than keeping it, then call MenuMN.reloadUI after
 * changes. Paying 5 kimCuong zeroes the countdown, so the next tick refreshes the stock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopMN : MonoBehaviour
{

    public static ShopMN instance;

    [SerializeField] GameObject Content;
    [SerializeField] GameObject ItemShopPrefab;
    [SerializeField] List<Sprite> ItemsSprite;
    [SerializeField] List<Sprite> IconType;
    [SerializeField] private Text timeCounter;
    [SerializeField] private Text numberItem;
    [SerializeField] GameObject ResetShop;
    [SerializeField] GameObject TextEmpty;

    /// <summary>
    /// Cards built by InitUI; each InitUI call destroys and rebuilds them.
    /// </summary>
    private List<GameObject> ItemShopList;

    /// <summary>
    /// Handle to the running countdown coroutine, so a restart can stop it first.
    /// </summary>
    Coroutine timeRefesh;

    public GameObject RefeshDialog;
    public GameObject RefeshNoRubyDialog;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        Screen.SetResolution(960, 540, true);
        Setup();
    }

    void Setup()
    {
        //reset time counter
        DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        // Whole seconds since the Unix epoch; PREF_SAVE_TIME holds the same measure from the last
        // tick.
        int currentEpochTime = (int)(DateTime.UtcNow - epochStart).TotalSeconds;
        int savedTime = PlayerPrefs.GetInt(Utils.PREF_SAVE_TIME);

        int timeCounter = PlayerPrefs.GetInt(Utils.PREF_SAVE_TIME_COUNTER);
        // Remaining time minus time away. With 600 left and 250 seconds away, 350 remains; 900
        // seconds away would go negative and is clamped to 0, so the first tick refreshes.
        int result = timeCounter - (currentEpochTime - savedTime);
        if (result < 0)
        {
            result = 0;
        }
        //save pref
        PlayerPrefs.SetInt(Utils.PREF_SAVE_TIME_COUNTER, result);

        InitUI();
        timeRefesh = StartCoroutine(TimeRefesh());
    }

    void InitUI()
    {
        // Earlier cards are destroyed so the list is rebuilt from the saved data each time.
        if (ItemShopList != null && ItemShopList.Count > 0)
        {
            foreach (var item in ItemShopList)
            {
                Destroy(item);
            }
        }
        ItemShopList = new List<GameObject>() { };

        int numItem = 0;


        string jsonString = PlayerPrefs.GetString(Utils.PREF_DATA);
        PlayerData data = JsonUtility.FromJson<PlayerData>(jsonString);

        List<ItemShopData> list = data.ItemShops;

        for (int i = 0; i < list.Count; i++)
        {
            // Entries with Sll of zero still take a slot, shown as sold out.
            if (list[i].Sll > 0)
            {
                GameObject obj = Instantiate(ItemShopPrefab, Content.transform);
                obj.GetComponent<ShopCard>().id = list[i].Id;
                obj.GetComponent<ShopCard>().ItemImage.sprite = ItemsSprite[list[i].ItemID];
                obj.GetComponent<ShopCard>().ItemImage.SetNativeSize();
                obj.GetComponent<ShopCard>().IconType.sprite = IconType[list[i].Type];
                // Type 0 is priced in kimCuong at dongia, and type 1 in vang at dongia times 20.
                // With dongia 3, those are 3 and 60. IconType is indexed by the same Type.
                switch (list[i].Type)
                {
                    case 0:
                        obj.GetComponent<ShopCard>().PriceText.text = "" + data.stackItems[list[i].ItemID].dongia;
                        break;
                    case 1:
                        obj.GetComponent<ShopCard>().PriceText.text = "" + data.stackItems[list[i].ItemID].dongia * 20;
                        break;
                }
                obj.GetComponent<ShopCard>().CountText.text = "" + list[i].Sll;



                ItemShopList.Add(obj);
                obj.SetActive(true);
            }
            else
            {
                GameObject objsoldout = Instantiate(ItemShopPrefab, Content.transform);
                objsoldout.GetComponent<ShopCard>().setSoldOut(true);
                ItemShopList.Add(objsoldout);
                objsoldout.SetActive(true);
            }

            // Adds Sll to numItem, giving the remaining stock against ItemShopCount: 2 bought from
            // 9 shows "7/9".
            for (int n = 0; n < list[i].Sll; n++)
            {
                numItem++;
            }
        }

        numberItem.text = PlayerPrefs.GetString("menu_shop_count") + numItem + "/" + data.ItemShopCount;
    }



    public void BuyClick(int id)
    {
        // Loaded fresh so the purchase applies to the latest saved state, including item moves
        // made in MenuMN.
        string jsonString = PlayerPrefs.GetString(Utils.PREF_DATA);
        PlayerData data = JsonUtility.FromJson<PlayerData>(jsonString);

        // id is the ItemShops index; RefeshShop numbers entries from 0 upward, so card ids match
        // positions.
        ItemShopData stack = data.ItemShops[id];

        switch (stack.Type)
        {
            case 0:
                // Buys only if the balance covers the price. One unit then leaves shop stock and
                // is added to storeItems at ItemID.
                if (data.kimCuong >= data.stackItems[stack.ItemID].dongia)
                {
                    data.ItemShops[id].Sll -= 1;
                    data.kimCuong -= data.stackItems[stack.ItemID].dongia;
                    data.storeItems[stack.ItemID].soluong += 1;
                }
                break;
            case 1:
                if (data.vang >= data.stackItems[stack.ItemID].dongia * 20)
                {
                    data.ItemShops[id].Sll -= 1;
                    data.vang -= data.stackItems[stack.ItemID].dongia * 20;
                    data.storeItems[stack.ItemID].soluong += 1;
                }
                break;
        }

        // Saved before the rebuild, since InitUI and reloadUI both read PREF_DATA.
        PlayerPrefs.SetString(Utils.PREF_DATA, JsonUtility.ToJson(data));
        InitUI();
        MenuMN.instance.reloadUI();
    }

    /// <summary>
    /// One tick: lowers the countdown by one, or at zero refreshes the stock and restarts from
    /// TIME_COUNTER_REFESH_SHOP, then displays it.
    /// </summary>
    IEnumerator TimeRefesh()
    {
        int time_counter = PlayerPrefs.GetInt(Utils.PREF_SAVE_TIME_COUNTER);
        if (time_counter <= 0)
        {
            RefeshShop();
            time_counter = Utils.TIME_COUNTER_REFESH_SHOP;
        }
        else
        {
            time_counter--;
        }
        // Hours, minutes and seconds: 3725 shows "01:02:05".
        string time = string.Format("{0:D2}:{1:D2}:{2:D2}", (time_counter / 60 / 60), (time_counter % 3600 / 60), (time_counter % 3600 % 60));
        timeCounter.text = PlayerPrefs.GetString("menu_shop_refesh_time") + time;
        yield return new WaitForSeconds(1f);

        // The counter and current epoch time are saved each tick so the next Setup can subtract
        // the time spent away.
        PlayerPrefs.SetInt(Utils.PREF_SAVE_TIME_COUNTER, time_counter);
        DateTime epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        int currentEpochTime = (int)(DateTime.UtcNow - epochStart).TotalSeconds;
        PlayerPrefs.SetInt(Utils.PREF_SAVE_TIME, currentEpochTime);
        if (timeRefesh != null)
        {
            StopCoroutine(timeRefesh);
        }
        // The next tick runs as a new coroutine rather than as a loop inside this one.
        timeRefesh = StartCoroutine(TimeRefesh());
    }

    void RefeshShop()
    {
        string jsonString = PlayerPrefs.GetString(Utils.PREF_DATA);
        PlayerData data = JsonUtility.FromJson<PlayerData>(jsonString);
        int numItem = 0;
        data.ItemShops.Clear();
        PlayerPrefs.SetString(Utils.PREF_DATA, JsonUtility.ToJson(data));
        //random 5 items
        List<ItemShopData> random5 = new List<ItemShopData>() { };
        // Five draws over five item ids and two types. A draw repeating an earlier ItemID and Type
        // pair is dropped, so the list holds one to five entries, each with Sll from 2 to 4
        // because the integer Range excludes its maximum.
        for (int i = 0; i < 5; i++)
        {
            int itemId = UnityEngine.Random.Range(0, 5); // 0 to 4
            int typeId = UnityEngine.Random.Range(0, 2); // 0 to 1

            if (i == 0)
            {
                ItemShopData shopData = new ItemShopData(i, itemId, typeId, UnityEngine.Random.Range(2, 5));
                random5.Add(shopData);
            }
            else
            {
                bool isDuplicate = false;
                for (var j = 0; j < random5.Count; j++)
                {
                    if (random5[j].ItemID == itemId && random5[j].Type == typeId)
                    {
                        isDuplicate = true;
                    }
                }

                if (!isDuplicate)
                {
                    ItemShopData shopData = new ItemShopData(i, itemId, typeId, UnityEngine.Random.Range(2, 5));
                    random5.Add(shopData);
                }
            }
        }
        data.ItemShops = random5;
        
        int id = 0;
        // Renumbered from 0, because the constructor received the draw index, which skips dropped
        // draws.
        foreach (ItemShopData item in data.ItemShops)
        {
            item.Id = id;
            id++;
            for (int n = 0; n < item.Sll; n++)
            {
                numItem++;
            }
        }

        // Sum of all Sll, used as the denominator in InitUI's count.
        data.ItemShopCount = numItem;

        PlayerPrefs.SetString(Utils.PREF_DATA, JsonUtility.ToJson(data));

        InitUI();
        // The null check lets a refresh run when no MenuMN exists.
        if (MenuMN.instance != null)
        {
            MenuMN.instance.reloadUI();
        }
    }

    public void ShowRefeshDialog()
    {
        RefeshDialog.GetComponent<Animator>().SetBool("show", true);
    }

    void RefeshShopButton()
    {

        string jsonString = PlayerPrefs.GetString(Utils.PREF_DATA);
        PlayerData data = JsonUtility.FromJson<PlayerData>(jsonString);

        // A manual refresh costs 5 kimCuong; with fewer, only the no-ruby dialog opens and nothing
        // is saved.
        if (data.kimCuong >= 5)
        {
            data.kimCuong -= 5;
        }
        else
        {
            RefeshNoRubyDialog.GetComponent<Animator>().SetBool("show", true);
            return;
        }

        // The deduction is saved before the countdown restarts, because the first tick runs
        // RefeshShop inside StartCoroutine, and that reloads PREF_DATA and writes it back.
        PlayerPrefs.SetString(Utils.PREF_DATA, JsonUtility.ToJson(data));

        // A zero countdown makes the restarted coroutine refresh on its first step.
        PlayerPrefs.SetInt(Utils.PREF_SAVE_TIME_COUNTER, 0);
        if (timeRefesh != null)
        {
            StopCoroutine(timeRefesh);
        }
        timeRefesh = StartCoroutine(TimeRefesh());

        MenuMN.instance.reloadUI();
    }

    /// <summary>
    /// Closes the dialog, then attempts the paid refresh.
    /// </summary>
    public void RefeshOk()
    {
        RefeshDialog.GetComponent<Animator>().SetBool("show", false);
        RefeshShopButton();
    }

    public void RefeshCancel()
    {
        RefeshDialog.GetComponent<Animator>().SetBool("show", false);
    }
}
