/*
 * Shows and edits the plants of a PlayerData handed over by MenuMN.plantsClick through setDataUI.
 * That call must come before any other method, because data is set only there. Selecting a box
 * makes it currentId and redraws that plant's level, experience, stats, point bars and runes.
 * setPlantAttack toggles the plant's isBattle flag, allowing at most five, and saves the whole
 * data to PREF_DATA. The point and rune popups receive the same data and currentId.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlantInfoMN : MonoBehaviour
{

    public static PlantInfoMN instance;
    PlayerData data;
    public GameObject AddPointPopup;
    public GameObject AddRunePopup;
    public Text txtLevel;
    public Text txtName;
    public Text txtProcess;
    public Image imProcess;
    public Text txtContent;
    public Text txtTancong;
    public Text txtSinhluc;
    public Text txtPointAtk;
    public Text txtPointHp;
    public Text txtPointDef;
    public Text txtPointSpd;
    public Image atkPro;
    public Image defPro;
    public Image hpPro;
    public Image spdPro;

    public Image imgActiveBattle;
    public Sprite acitveSp;
    public Sprite nonActiveSP;

    public List<GameObject> boxs;
    public List<GameObject> runes;
    public List<Sprite> spPlant;
    public List<GameObject> listIcons;

    private int currentId;
    private int battleCount = 0;
    int idChon = -1;

    /// <summary>
    /// Keeps the first instance as the singleton; a later duplicate destroys its GameObject.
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
        Screen.SetResolution(540, 960, true);
        Setup();
    }

    void Setup()
    {

    }

    public void seletedItemPlant(int id)
    {
        SoundManager.instance.PlaySoundUIByClick();
        // Plants at index plantUnlock and above are locked; clicking them only plays the sound.
        if (id < data.plantUnlock)
        {
            currentId = id;
            foreach (GameObject item in boxs)
            {
                item.GetComponent<Box>().setSelelted(false);
            }
            boxs[id].GetComponent<Box>().setSelelted(true);
            // currentId is set before this call because updatePlantSeleted reads
            // data.cay[currentId] for the battle sprite.
            updatePlantSeleted(data.cay[id]);

            foreach (var item in listIcons)
            {
                item.SetActive(false);
            }
            listIcons[id].SetActive(true);

        }
    }

    public void updatePlantSeleted(PlantData plant)
    {
        txtLevel.text = PlayerPrefs.GetString("menu_plant_level") + "\n" + (plant.level + 1);
        txtName.text = "" + plant.name;
        // Same curve as the menu header: 100 times 1.2 to the power of level. Level 1 needs 120,
        // so kinhNghiem 60 shows "50%".
        float expmax = Mathf.Pow(1.2f, plant.level) * 100;
        float percent = (float)plant.kinhNghiem / expmax * 100;
        txtProcess.text = (int)percent + "%";
        imProcess.fillAmount = percent / 100;
        txtContent.text = plant.content;
        switch (plant.id)
        {
            // Plant id 0 shows its attack value followed by "%", under its own label key.
            case 0:
                txtTancong.text = PlayerPrefs.GetString("menu_plant_attack0") + plant.getTanCong() + "%";
                break;
            default:
                txtTancong.text = PlayerPrefs.GetString("menu_plant_attack") + plant.getTanCong();
                break;
        }
        txtSinhluc.text = PlayerPrefs.GetString("menu_plant_hp") + plant.getSinhLuc();
        // Points are shown against level+1: at level 3, pointAtk 2 reads "2/4" and fills the bar
        // to 0.5.
        txtPointAtk.text = plant.pointAtk + "/" + (plant.level + 1);
        txtPointHp.text = plant.pointHP + "/" + (plant.level + 1);
        txtPointDef.text = plant.pointDef + "/" + (plant.level + 1);
        txtPointSpd.text = plant.pointSpd + "/" + (plant.level + 1);
        atkPro.fillAmount = (float)plant.pointAtk / ((float)plant.level + 1);
        defPro.fillAmount = (float)plant.pointDef / ((float)plant.level + 1);
        hpPro.fillAmount = (float)plant.pointHP / ((float)plant.level + 1);
        spdPro.fillAmount = (float)plant.pointSpd / ((float)plant.level + 1);
        // The first slDa rune slots are shown and the rest hidden.
        for (int i = 0; i < runes.Count; i++)
        {
            if (i < plant.slDa)
            {
                runes[i].SetActive(true);
                imgActiveBattle.sprite = acitveSp;
            }
            else
            {
                runes[i].SetActive(false);
                imgActiveBattle.sprite = nonActiveSP;
            }
        }

        // The battle sprite ends up following isBattle of the current plant, whatever the rune
        // loop set.
        if (data.cay[currentId].isBattle)
        {
            imgActiveBattle.sprite = acitveSp;
        }
        else
        {
            imgActiveBattle.sprite = nonActiveSP;
        }
    }

    public void setPlantAttack()
    {
        SoundManager.instance.PlaySoundUIByClick();
        // Turning a plant off always works. Turning one on works only while fewer than five are
        // marked; otherwise only a log line is written.
        if (data.cay[currentId].isBattle)
        {
            data.cay[currentId].isBattle = false;
        }
        else if (CheckDaChon() < 5)
        {
            data.cay[currentId].isBattle = true;
        }
        else
        {
            Debug.Log("Khong the chon them");
        }

        boxs[currentId].GetComponent<Box>().setAtkack(data.cay[currentId].isBattle);

        if (data.cay[currentId].isBattle)
        {
            imgActiveBattle.sprite = acitveSp;
        }
        else
        {
            imgActiveBattle.sprite = nonActiveSP;
        }

        // The whole PlayerData is written back to PREF_DATA after every toggle.
        string strData = JsonUtility.ToJson(data);
        PlayerPrefs.SetString(Utils.PREF_DATA, strData);
    }

    int CheckDaChon()
    {
        int dem = 0;
        foreach (var item in data.cay)
        {
            if (item.isBattle) dem++;
        }
        return dem;
    }

    public void setDataUI(PlayerData data)
    {
        this.data = data;
        // Needs boxs and spPlant to hold at least data.cay.Count entries; each box gets its sprite
        // and a one-based number.
        for (int i = 0; i < data.cay.Count; i++)
        {
            boxs[i].GetComponent<Box>().unlock(spPlant[i], i + 1);
            boxs[i].GetComponent<Box>().setAtkack(data.cay[i].isBattle);
        }
        seletedItemPlant(0);
        // Set again because seletedItemPlant leaves currentId unchanged when plant 0 is locked.
        currentId = 0;
    }

    public void activedButton()
    {

    }

    public void addPointClick(int type)
    {
        AddPointPopup.GetComponent<Animator>().SetBool("show", true);
        // The popup gets the same data and currentId, with type passed through unchanged.
        AddPointPopup.GetComponent<AddPoint>().ShowView(data, currentId, type);
        SoundManager.instance.PlaySoundUIByClick();
    }

    public void RubyAdd()
    {
        AddRunePopup.GetComponent<Animator>().SetBool("show", true);
        AddRunePopup.GetComponent<AddRune>().ShowView(data, currentId);
        SoundManager.instance.PlaySoundUIByClick();
    }
}
