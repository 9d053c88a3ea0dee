/*
 * Drives the main menu. On Awake it loads the saved PlayerData JSON from PlayerPrefs into data and
 * fills the header texts. Its public click handlers open and close panels by setting each panel
 * Animator's "show" bool. The item popup moves counts between data.storeItems and data.stackItems
 * and writes data back to PREF_DATA after each move. ShopMN calls reloadUI through the static
 * instance after saving changes, so the header shows the new values, and SettingsUI closes its
 * panel through settingOkClick. PlayClick loads the "Level" scene only when five plants in
 * data.cay are marked isBattle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuMN : MonoBehaviour
{

    /// <summary>
    /// Set by the first MenuMN to wake; ShopMN and SettingsUI call this class through it.
    /// </summary>
    public static MenuMN instance;
    public Text txtGold;
    public Text txtRuby;
    public Text txtEng;
    public Text txtName;
    public Text txtPecent;
    public Text txtLevel;
    public Image imgPro;
    public GameObject SettingUi;
    public GameObject VideoUi;
    public GameObject CardUi;
    public GameObject OpenCardUI;
    public GameObject HelpUI;
    public GameObject TopUI;
    public GameObject Comming;
    public GameObject PlastUi;
    public GameObject ItemsUi;
    public GameObject PlantQuest;
    public GameObject Shop;
    public GameObject ItemPopup;
    public List<GameObject> items;
    public List<GameObject> itemsStack;
    public Image iconItem;
    public List<Sprite> IconsList;
    public Text txtTite;
    public Text txtInfo;
    public Text txtXuatTran;
    public GameObject btAdd;
    public GameObject btRemove;
    public GameObject RubyBar;
    public GameObject addRubyPrefab;
    /// <summary>
    /// Working copy of the saved player data. Changes reach storage only where this class writes
    /// PREF_DATA back, and reloadUI replaces this copy with the stored version.
    /// </summary>
    PlayerData data;

    /// <summary>
    /// Index shared by storeItems, stackItems, items and itemsStack. ItemClick or ItemStackClick
    /// sets it, and AddClick and RemoveClick act on it.
    /// </summary>
    int SeletetedID;

    public GameObject ExitPopup;

    public GameObject RewardHasRuby;

    /// <summary>
    /// Keeps the first instance as the singleton; a later duplicate destroys its GameObject. Setup
    /// runs here, so data is loaded before any click handler reads it.
    /// </summary>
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

        string jsonString = PlayerPrefs.GetString(Utils.PREF_DATA);
        data = JsonUtility.FromJson<PlayerData>(jsonString);
        setLevelUI();

    }

    public void setLevelUI()
    {
        txtName.text = data.ten;
        // The level is stored zero-based and shown one-based.
        txtLevel.text = "" + (data.level + 1);
        // Experience needed for the next level grows by a factor of 1.2 per level. Level 0 needs
        // 100 and level 2 needs 144, so kinhNghiem 72 at level 2 shows "50%" and a half-filled
        // bar.
        float expmax = Mathf.Pow(1.2f, data.level) * 100;
        float percent = (float)data.kinhNghiem / expmax * 100;
        txtPecent.text = (int)percent + "%";
        imgPro.fillAmount = percent / 100;
        // Energy lives in its own PlayerPrefs key rather than in data; Update rewrites this text
        // every frame.
        txtEng.text = "" + PlayerPrefs.GetInt(Utils.PREF_NANG_LUONG);
        txtRuby.text = "" + data.kimCuong;
        txtGold.text = "" + data.vang;
    }

    /// <summary>
    /// Counts entries of data.cay with isBattle set; PlayClick needs five of them before it loads
    /// the level scene.
    /// </summary>
    int CheckDaChon()
    {
        int dem = 0;
        foreach (var item in data.cay)
        {
            if (item.isBattle) dem++;
        }
        return dem;
    }

    #region Event
    public void closeClick()
    {
        ExitPopup.GetComponent<Animator>().SetBool("show", true);
    }

    public void plantsClick(bool show)
    {
        PlastUi.GetComponent<Animator>().SetBool("show", show);
        // PlantInfoMN receives data here and edits the isBattle flags, saving its changes to
        // PREF_DATA itself.
        PlastUi.GetComponent<PlantInfoMN>().setDataUI(data);
        SoundManager.instance.PlaySoundUIByClick();
    }
    public void settingClick(bool show)
    {
        SettingUi.GetComponent<Animator>().SetBool("show", show);
        SettingUi.GetComponent<SettingsUI>().ShowPopup();
        SoundManager.instance.PlaySoundUIByClick();
    }

    public void settingOkClick()
    {
        SettingUi.GetComponent<Animator>().SetBool("show", false);
        SoundManager.instance.PlaySoundUIByClick();
    }

    public void videoClick(bool show)
    {
        VideoUi.GetComponent<Animator>().SetBool("show", show);
    }

    public void videoOkClick()
    {

        VideoUi.GetComponent<Animator>().SetBool("show", false);
        StartCoroutine(videoOkClickIE());
    }

    IEnumerator videoOkClickIE()
    {
        // The ad is requested 0.9 seconds after the video panel's close animation is started.
        yield return new WaitForSeconds(.9f);
        RewardVideoAd.instance.ShowVideo(0);
    }

    public void PlayClick()
    {
        // With fewer than five battle plants, the PlantQuest prompt opens instead; PlantQuestYes
        // then opens the plant panel.
        if (CheckDaChon() < 5)
        {
            PlantQuest.GetComponent<Animator>().SetBool("show", true);
        }
        else
        {
            SceneManager.LoadScene("Level");
        }
        SoundManager.instance.PlaySoundUIByClick();
    }

    public void PlantQuestYes()
    {
        plantsClick(true);
        PlantQuest.GetComponent<Animator>().SetBool("show", false);
        SoundManager.instance.PlaySoundUIByClick();
    }

    public void PlantQuestNo()
    {
        PlantQuest.GetComponent<Animator>().SetBool("show", false);
        SoundManager.instance.PlaySoundUIByClick();
    }

    public void ButtonItemClick()
    {
        showItemPopup();
        SoundManager.instance.PlaySoundUIByClick();
    }

    public void ItemClose()
    {
        ItemPopup.GetComponent<Animator>().SetBool("show", false);
        SoundManager.instance.PlaySoundUIByClick();
    }

    void showItemPopup()
    {
        ItemPopup.GetComponent<Animator>().SetBool("show", true);
        // Assumes storeItems, stackItems and itemsStack each hold at least items.Count entries,
        // matched index for index.
        for (int i = 0; i < items.Count; i++)
        {
            int count = data.storeItems[i].soluong;
            int counts = data.stackItems[i].soluong;
            items[i].GetComponent<ItemShop>().setText(count);
            itemsStack[i].GetComponent<ItemShop>().setText(counts);
        }
        // Selects the first item. If its store count is zero, nothing is selected and SeletetedID
        // keeps its earlier value.
        ItemClick(0);
    }
    public void ItemClick(int id)
    {
        // Only an item with stock in storeItems can be selected, which shows Add and hides Remove.
        // ItemStackClick mirrors this for stackItems with the buttons swapped.
        if (data.storeItems[id].soluong > 0)
        {
            SeletetedID = id;
            for (int i = 0; i < items.Count; i++)
            {
                int count = data.storeItems[i].soluong;
                int counts = data.stackItems[i].soluong;
                items[i].GetComponent<ItemShop>().setText(count);
                itemsStack[i].GetComponent<ItemShop>().setText(counts);
            }
            items[id].GetComponent<ItemShop>().setSeleted();
            btAdd.SetActive(true);
            btRemove.SetActive(false);

            ShowInfo(id);
        }
        SoundManager.instance.PlaySoundUIByClick();
    }

    public void ItemStackClick(int id)
    {
        if (data.stackItems[id].soluong > 0)
        {
            SeletetedID = id;
            for (int i = 0; i < items.Count; i++)
            {
                int count = data.storeItems[i].soluong;
                int counts = data.stackItems[i].soluong;
                items[i].GetComponent<ItemShop>().setText(count);
                itemsStack[i].GetComponent<ItemShop>().setText(counts);
            }
            itemsStack[id].GetComponent<ItemShop>().setSeleted();
            btAdd.SetActive(false);
            btRemove.SetActive(true);
        }

        SoundManager.instance.PlaySoundUIByClick();
    }

    public void AddClick()
    {
        // SoItem is the total across stackItems and is capped at 10. With SoItem at 9, one more
        // add gives "10/10" and later adds do nothing. Each add moves one unit of the selected
        // index from storeItems to stackItems.
        if (data.SoItem < 10 && data.storeItems[SeletetedID].soluong > 0)
        {
            data.storeItems[SeletetedID].soluong--;
            data.stackItems[SeletetedID].soluong++;
            data.SoItem++;
            txtXuatTran.text = PlayerPrefs.GetString("menu_item_use") + data.SoItem + "/10";
            for (int i = 0; i < items.Count; i++)
            {
                int count = data.storeItems[i].soluong;
                int counts = data.stackItems[i].soluong;
                items[i].GetComponent<ItemShop>().setText(count);
                itemsStack[i].GetComponent<ItemShop>().setText(counts);
            }
            // The highlight is reapplied only while the selected store slot still has stock.
            if (data.storeItems[SeletetedID].soluong > 0)
            {
                items[SeletetedID].GetComponent<ItemShop>().setSeleted();
            }
            // Saved at once, because ShopMN reads PREF_DATA fresh rather than using this copy.
            string strData = JsonUtility.ToJson(data);
            PlayerPrefs.SetString(Utils.PREF_DATA, strData);
        }

        SoundManager.instance.PlaySoundUIByClick();
    }

    public void RemoveClick()
    {
        // Reverse of AddClick: moves one unit back from stackItems to storeItems and lowers
        // SoItem. It is ignored when nothing of that index is stacked.
        if (data.SoItem > 0 && data.stackItems[SeletetedID].soluong > 0)
        {
            data.stackItems[SeletetedID].soluong--;
            data.storeItems[SeletetedID].soluong++;
            data.SoItem--;
            txtXuatTran.text = PlayerPrefs.GetString("menu_item_use") + data.SoItem + "/10";
            for (int i = 0; i < items.Count; i++)
            {
                int count = data.storeItems[i].soluong;
                int counts = data.stackItems[i].soluong;
                items[i].GetComponent<ItemShop>().setText(count);
                itemsStack[i].GetComponent<ItemShop>().setText(counts);
            }
            if (data.stackItems[SeletetedID].soluong > 0)
            {
                itemsStack[SeletetedID].GetComponent<ItemShop>().setSeleted();
            }
            string strData = JsonUtility.ToJson(data);
            PlayerPrefs.SetString(Utils.PREF_DATA, strData);
        }
        SoundManager.instance.PlaySoundUIByClick();
    }

    void ShowInfo(int id)
    {
        iconItem.sprite = IconsList[id];
        iconItem.SetNativeSize();
        // Title and description come from stackItems even for a store selection, since both lists
        // are matched by index.
        txtTite.text = data.stackItems[id].name;
        txtInfo.text = data.stackItems[id].info;
        // The prefix text is read from PlayerPrefs under "menu_item_use".
        txtXuatTran.text = PlayerPrefs.GetString("menu_item_use") + data.SoItem + "/10";
    }

    public void ShopOpenClick()
    {
        Shop.GetComponent<Animator>().SetBool("show", true);
    }

    public void ShopCloseClick()
    {
        Shop.GetComponent<Animator>().SetBool("show", false);
    }

    public void OpenCardClick()
    {
        OpenCardUI.GetComponent<Animator>().SetBool("show", true);
        SoundManager.instance.PlaySoundUIByClick();
    }

    public void OpenCardCloseClick()
    {
        OpenCardUI.GetComponent<Animator>().SetBool("show", false);
        SoundManager.instance.PlaySoundUIByClick();
    }

    public void CardClick(int id)
    {
    }

    public void FreeOpenCardClick()
    {

    }

    public void PayOpenCardClick()
    {

    }

    public void HelpOpenClick()
    {
        SoundManager.instance.PlaySoundUIByClick();
        HelpUI.GetComponent<Animator>().SetBool("show", true);
    }

    public void HelpCloseClick()
    {
        HelpUI.GetComponent<Animator>().SetBool("show", false);
        SoundManager.instance.PlaySoundUIByClick();
    }

    public void TopOpenClick()
    {
        // Shows the Comming panel rather than opening TopUI.
        CommingSoon();
        SoundManager.instance.PlaySoundUIByClick();
    }

    public void TopCloseClick()
    {
        TopUI.GetComponent<Animator>().SetBool("show", false);
        SoundManager.instance.PlaySoundUIByClick();
    }

    public void CommingSoon()
    {
        StartCoroutine(CommingSoonIE());
    }

    /// <summary>
    /// Shows the Comming panel for one second, then hides it.
    /// </summary>
    IEnumerator CommingSoonIE()
    {
        Comming.GetComponent<Animator>().SetBool("show", true);
        yield return new WaitForSeconds(1);
        Comming.GetComponent<Animator>().SetBool("show", false);
    }

    void Update()
    {
        // Falls back to 50 when no energy value has been stored.
        txtEng.text = "" + PlayerPrefs.GetInt(Utils.PREF_NANG_LUONG, 50);
    }

    /// <summary>
    /// Spawns the prefab under RubyBar and adds 50 to data.kimCuong. It saves, then re-reads
    /// through reloadUI, so the header shows the new total before the reward popup opens.
    /// </summary>
    public void IncreateRuby()
    {
        Instantiate(addRubyPrefab, RubyBar.transform);
        data.kimCuong += 50;
        PlayerPrefs.SetString(Utils.PREF_DATA, JsonUtility.ToJson(data));
        reloadUI();
        RewardHasRuby_Show();
    }

    /// <summary>
    /// Replaces data with the stored JSON, dropping any unsaved in-memory changes, and redraws only
    /// the two currency texts.
    /// </summary>
    public void reloadUI()
    {
        string jsonString = PlayerPrefs.GetString(Utils.PREF_DATA);
        data = JsonUtility.FromJson<PlayerData>(jsonString);
        txtRuby.text = "" + data.kimCuong;
        txtGold.text = "" + data.vang;
    }

    public void OpenExit() {
        // Loads the "Finish" scene. closeClick only opens ExitPopup, and OpenExitClose hides it.
        SceneManager.LoadScene("Finish");
    }

    public void OpenExitClose() {
        ExitPopup.GetComponent<Animator>().SetBool("show", false);
    }
    #endregion

    public void RewardHasRuby_Show() {
		RewardHasRuby.GetComponent<Animator>().SetBool("show", true);
	}

	public void RewardHasRuby_OK() {
		RewardHasRuby.GetComponent<Animator>().SetBool("show", false);
	}

}
