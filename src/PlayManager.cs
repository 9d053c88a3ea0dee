/*
 * Drives one battle level: Awake loads the saved PlayerData JSON, Setup picks the five battle
 * plants, a random map and a level-dependent list of zombie prefab indexes, and StartGame runs the
 * countdown before starting the leaf, item and zombie spawning coroutines. The player drags plant
 * icons onto tiles, paying in leaves, and drags item icons onto rows or zombies, while other
 * scripts report tile hovers, pickups, kills and escaped zombies back through public methods on
 * the shared instance. Each kill lowers totalZombie and may drop ruby, gold or an item, and each
 * escape costs a heart. The run ends in the win panel when totalZombie reaches zero with hearts
 * left, or in the game-over panel when hearts reach zero, and every end or pause panel banks the
 * collected loot into the save through addItemToStore.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayManager : MonoBehaviour
{

    /// <summary>
    /// Static handle other scripts use to reach this manager; Awake sets it to the first instance
    /// that wakes.
    /// </summary>
    public static PlayManager instance;
    private float StartTimeGame = 200;
    /// <summary>
    /// Remaining hearts. RemoveHead subtracts one per escaped zombie, and the three UIHeards icons
    /// mirror the values 1 to 3.
    /// </summary>
    private float HeardNumber = 3;
    /// <summary>
    /// Leaf currency, starting at 15. Planting subtracts the plant's SoLaCay and each collected
    /// leaf adds 5.
    /// </summary>
    private float LeafNumber = 15;
    /// <summary>
    /// Spawn order for the level. Each entry is an index into ZombiesPrefab, read front to back by
    /// SwampZombie using count.
    /// </summary>
    private List<int> zombiesData = new List<int>();
    /// <summary>
    /// Index of the plant slot last pressed, or -1. SwampPlant uses it to start that slot's
    /// cooldown.
    /// </summary>
    private int PlantUiID = -1;
    /// <summary>
    /// Tile currently reported through updateCurrent. While it is -1, releasing a dragged plant
    /// places nothing.
    /// </summary>
    private int OdatId = -1;

    /// <summary>
    /// Spawn pacing in seconds: MaxTime is the wait in the first 20% of the wave and the starting
    /// value of subTime, MinTime is the floor for subTime in the middle phase, FinalTime is the
    /// wait from 70% on, and subByTime is how much subTime shrinks per middle-phase spawn.
    /// </summary>
    private float MaxTime = 10;
    private float MinTime = 3;
    private float FinalTime = 1.5f;
    private float subByTime = 0.05f;

    [SerializeField]
    public Color colorFire = Color.red;
    [SerializeField]
    public Color colorPosions;
    [SerializeField]
    public Color colorSlow;

    // Khối Tạo effect
    [SerializeField]
    private GameObject effectTakenDamage;
    [SerializeField]
    private GameObject effectPosion;
    [SerializeField]
    private GameObject effectFire;
    /// <summary>
    /// Explosion spawned by CreateBoomEffect above every zombie that is killed or escapes.
    /// </summary>
    public GameObject BomEffectPrefab;

    // Quản lý các UI Odat
    public GameObject Maps;
    /// <summary>
    /// Six backgrounds are needed, because Setup picks one with Random.Range(0, 6) and uses the
    /// same index into OdatSprites for every tile.
    /// </summary>
    public List<Sprite> MapBG;
    /// <summary>
    /// Five plant slots, filled in Setup from the first five battle plants in save order.
    /// </summary>
    public List<GameObject> ListPlantUI;
    public List<Sprite> plantIcons;
    /// <summary>
    /// Planting tiles. A tile's index is the OdatId stored on the plant placed there, and its tag
    /// becomes that plant's tag.
    /// </summary>
    public List<GameObject> ListOdat;
    public List<Sprite> OdatSprites;
    /// <summary>
    /// Drag object for item skills; ItemSkillDown expects an ItemDrop component on it.
    /// </summary>
    public GameObject ItemDragSkillPrefab;
    // Pefabs
    public GameObject ItemDragPrefab;
    /// <summary>
    /// Indexed by the plant id carried by the drag object, the same id SwampPlant uses to read
    /// stats from data.cay.
    /// </summary>
    public List<GameObject> PlantsPrefab;
    /// <summary>
    /// Indexed by the values in zombiesData, so it needs an entry for every index the level lists
    /// can produce, up to 23.
    /// </summary>
    public List<GameObject> ZombiesPrefab;


    /// <summary>
    /// Four spawn points, one per row. SwampZombie picks index 0 to 3, copies the point's tag onto
    /// the zombie and sends the row number as index plus one.
    /// </summary>
    public List<Transform> SwampPoints;
    // ItemPrefab 
    public List<GameObject> ItemPrefab;

    /// <summary>
    /// Saved plants with isBattle set, in save order. ItemPlantClick indexes it by slot number.
    /// </summary>
    private List<PlantData> plantBattleData;
    // List
    private List<GameObject> PlantsList;
    /// <summary>
    /// Zombies alive in the scene, in spawn order. killZombies and RemoveHead remove entries, and
    /// findNextTarget walks this order.
    /// </summary>
    private List<GameObject> ZombieList = new List<GameObject>();
    /// <summary>
    /// Indexed by item id when CreateIconItem fills a slot.
    /// </summary>
    public List<Sprite> ItemSprite;
    /// <summary>
    /// Up to three item skill slots; CreateIconItem shows one per entry of listItem, starting at
    /// the front.
    /// </summary>
    public List<GameObject> ItemsUI;

    // gamePlay
    public GameObject RubyPrefab;
    public GameObject GoldPrefab;
    /// <summary>
    /// Countdown object; StartGame shows its children 0 to 3 in turn and then hides it.
    /// </summary>
    public GameObject LetGo;
    public GameObject GameWin;
    public Text txtKhien;
    public Text txtKiem;
    public Text txtMau;
    public Text txtBang;
    public Text txtTuva;
    public Text txtRuby;
    public Text txtGold;
    public Text txtDiamon;

    public GameObject GameOver;
    public Text txtGoKhien;
    public Text txtGoKiem;
    public Text txtGoMau;
    public Text txtGoBang;
    public Text txtToTuva;
    public Text txtGoRuby;
    public Text txtGoGold;

    public GameObject QuitGame;
    public Text txtQuitKhien;
    public Text txtQuitKiem;
    public Text txtQuitMau;
    public Text txtQuitBang;
    public Text txtQuitTuva;
    public Text txtQuitRuby;
    public Text txtQuitGold;



    public Text txtTime;
    public Text txtLeaf;
    public Text txtScore;
    public Text txtInfo;
    public GameObject Info;
    public GameObject ZombieNumber;
    /// <summary>
    /// Three heart icons, shown when HeardNumber is at least 1, 2 and 3 respectively.
    /// </summary>
    public GameObject[] UIHeards;
    /// <summary>
    /// Parent for the floating leaf-cost text and owner of the Animator that gets the "het" trigger
    /// when leaves are too few.
    /// </summary>
    public Transform LimitCheck;
    public GameObject TextSubPreb;
    /// <summary>
    /// Leaf pickup prefab spawned every eight seconds by SwampLeaf.
    /// </summary>
    public GameObject LeftDrop;
    private float curTime;





    /// <summary>
    /// Save loaded in Setup; planting, experience, item use and loot banking change it and write
    /// the whole object back to PlayerPrefs as JSON.
    /// </summary>
    private PlayerData data;
    private GameObject ItemDrag;
    /// <summary>
    /// Zombies spawned so far, which is also the next index into zombiesData.
    /// </summary>
    private int count;
    /// <summary>
    /// Zombies still to be removed. StartGame sets it to the wave size, killZombies counts it down,
    /// and reaching 0 with hearts left triggers the win.
    /// </summary>
    private int totalZombie;
    /// <summary>
    /// Current middle-phase wait between spawns, shrinking from MaxTime toward MinTime.
    /// </summary>
    private float subTime;

    /// <summary>
    /// Loot totals for this run. addItemToStore writes only the part that lootSaved shows is not
    /// yet in the save.
    /// </summary>
    private int gold_level = 0;
    private int ruby = 0;
    private int diamon = 0;
    private int itemKhien = 0;
    private int itemKiem = 0;
    private int itemHp = 0;
    private int itemBang = 0;
    private int itemTuva = 0;
    // the loot already added to the save: gold, ruby, diamonds, then the five items
    private int[] lootSaved = new int[8];



    /// <summary>
    /// Index into listItem of the item skill being dragged, or -1.
    /// </summary>
    private int ItemUIID = -1;
    private GameObject ItemSkillUIDrag;

    // Khối phương thức xử lí effect của item tấn công
    private string tagCurrentTagetSkill = string.Empty; // tag đã lưu để quảng range
    /// <summary>
    /// Target kind for the dragged skill: 1 when the item id is 3, which aims at zombies, 0 for any
    /// other item, which aims at plants in a row, and -1 when nothing is dragged. The switch
    /// statements treat -1 like 0.
    /// </summary>
    private int typeCurrentTagetSkill = -1;
    /// <summary>
    /// One entry per owned unit of each stack in data.stackItems, so an item with soluong 2 appears
    /// twice.
    /// </summary>
    private List<Item> listItem = new List<Item>();

    //----Reward Dialog-----

    public GameObject RewardDialog;
    public GameObject RewarDialogDontLoad;
    public GameObject RewardHasRuby;

    /// <summary>
    /// Keeps the first instance as the shared one and destroys the GameObject of any later copy,
    /// then forces a 960 by 540 full-screen resolution and builds the level.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        if (instance != this)
        {
            Destroy(this.gameObject);
        }
        Screen.SetResolution(960, 540, true);
        Setup();
    }

    /// <summary>
    /// Loads the save and builds the level. With no saved JSON the key is removed and the Menu
    /// scene is loaded without starting the game. Otherwise at least five plants must have isBattle
    /// set, since slots 0 to 4 read plantBattleData by index. The zombie list is built in two
    /// passes keyed on Utils.GAME_LEVEL: the first switch lays down the base wave, the second
    /// appends indexes 14 and up, and StartGame starts only after both.
    /// </summary>
    private void Setup()
    {
        string json = PlayerPrefs.GetString(Utils.PREF_DATA, string.Empty);
        if (json.Length <= 0)
        {
            PlayerPrefs.DeleteKey(Utils.PREF_DATA);
            SceneManager.LoadScene("Menu");
            return;
        }
        else
        {
            plantBattleData = new List<PlantData>();
            data = JsonUtility.FromJson<PlayerData>(json);
            // Keeps save order, so the first five battle plants fill the slots and any further
            // ones get no slot.
            foreach (PlantData item in data.cay)
            {
                if (item.isBattle)
                {
                    plantBattleData.Add(item);
                }
            }
            // Slot i takes the plant's leaf cost as its price and the icon at the plant's id, with
            // DelayItem passed to the slot's Setup.
            for (int i = 0; i < 5; i++)
            {
                int id = plantBattleData[i].id;
                float delayItem = plantBattleData[i].DelayItem;
                ListPlantUI[i].GetComponent<ItemPlantPlay>().price = plantBattleData[i].SoLaCay;
                ListPlantUI[i].GetComponent<ItemPlantPlay>().Setup(plantIcons[id],
                    delayItem);

            }
            PlantsList = new List<GameObject>();
            // Integer Random.Range excludes the upper bound, so randMap is 0 to 5 and both MapBG
            // and OdatSprites need six entries.
            int randMap = UnityEngine.Random.Range(0, 6);
            Maps.GetComponent<SpriteRenderer>().sprite = MapBG[randMap];
            foreach (var item in ListOdat)
            {
                item.GetComponent<SpriteRenderer>().sprite = OdatSprites[randMap];
            }
        }


        // Base wave per block of levels. Levels 0 to 4 get 14 entries, levels 5 to 9 get 17, and
        // levels 10 to 14 get 10 plus two rounds of 8, which makes 26.
        zombiesData = new List<int>();
        switch (Utils.GAME_LEVEL)
        {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
                zombiesData.Add(0);
                zombiesData.Add(0);
                zombiesData.Add(0);
                zombiesData.Add(0);
                zombiesData.Add(0);
                zombiesData.Add(0);
                zombiesData.Add(1);
                zombiesData.Add(0);
                zombiesData.Add(1);
                zombiesData.Add(0);
                zombiesData.Add(1);
                zombiesData.Add(1);
                zombiesData.Add(0);
                zombiesData.Add(1);
                break;
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
                zombiesData.Add(0);
                zombiesData.Add(0);
                zombiesData.Add(0);
                zombiesData.Add(1);
                zombiesData.Add(0);
                zombiesData.Add(1);
                zombiesData.Add(1);
                zombiesData.Add(0);
                zombiesData.Add(1);
                zombiesData.Add(1);
                zombiesData.Add(0);
                zombiesData.Add(1);
                zombiesData.Add(1);
                zombiesData.Add(1);
                zombiesData.Add(1);
                zombiesData.Add(2);
                zombiesData.Add(2);
                break;
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
                zombiesData.Add(0);
                zombiesData.Add(0);
                zombiesData.Add(1);
                zombiesData.Add(1);
                zombiesData.Add(0);
                zombiesData.Add(1);
                zombiesData.Add(2);
                zombiesData.Add(3);
                zombiesData.Add(1);
                zombiesData.Add(3);

                for (int i = 0; i < 2; i++)
                {
                    zombiesData.Add(1);
                    zombiesData.Add(2);
                    zombiesData.Add(2);
                    zombiesData.Add(3);
                    zombiesData.Add(3);
                    zombiesData.Add(2);
                    zombiesData.Add(2);
                    zombiesData.Add(3);
                }
                break;
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
                zombiesData.Add(1);
                zombiesData.Add(2);
                zombiesData.Add(0);
                zombiesData.Add(1);
                zombiesData.Add(2);
                zombiesData.Add(1);
                zombiesData.Add(2);
                zombiesData.Add(2);
                zombiesData.Add(3);
                zombiesData.Add(3);
                zombiesData.Add(3);
                zombiesData.Add(3);
                // Levels 15 to 19 start with 12 entries and add three rounds of 12, giving 48
                // before the second pass.
                for (int i = 0; i < 3; i++)
                {
                    zombiesData.Add(4);
                    zombiesData.Add(2);
                    zombiesData.Add(4);
                    zombiesData.Add(4);
                    zombiesData.Add(3);
                    zombiesData.Add(3);
                    zombiesData.Add(3);
                    zombiesData.Add(3);
                    zombiesData.Add(4);
                    zombiesData.Add(3);
                    zombiesData.Add(3);
                    zombiesData.Add(3);
                }
                break;
            case 20:
            case 21:
            case 22:
            case 23:
            case 24:
                zombiesData.Add(3);
                zombiesData.Add(3);
                zombiesData.Add(3);
                zombiesData.Add(3);
                zombiesData.Add(4);
                zombiesData.Add(2);
                zombiesData.Add(4);
                zombiesData.Add(4);
                zombiesData.Add(3);
                zombiesData.Add(3);
                zombiesData.Add(3);
                zombiesData.Add(3);
                zombiesData.Add(4);
                zombiesData.Add(5);
                zombiesData.Add(4);
                for (int i = 0; i < 3; i++)
                {
                    zombiesData.Add(3);
                    zombiesData.Add(5);
                    zombiesData.Add(3);
                    zombiesData.Add(4);
                    zombiesData.Add(5);
                    zombiesData.Add(5);
                    zombiesData.Add(5);
                    zombiesData.Add(5);
                    zombiesData.Add(5);
                }
                break;
            case 25:
            case 26:
            case 27:
            case 28:
            case 29:
                zombiesData.Add(3);
                zombiesData.Add(3);
                zombiesData.Add(2);
                zombiesData.Add(4);
                zombiesData.Add(4);
                zombiesData.Add(3);
                zombiesData.Add(3);
                for (int i = 0; i < 2; i++)
                {
                    zombiesData.Add(3);
                    zombiesData.Add(3);
                    zombiesData.Add(4);
                    zombiesData.Add(5);
                    zombiesData.Add(4);
                    zombiesData.Add(3);
                    zombiesData.Add(5);
                    zombiesData.Add(5);
                    zombiesData.Add(5);
                    zombiesData.Add(4);
                    zombiesData.Add(5);
                    zombiesData.Add(4);
                    zombiesData.Add(3);
                    zombiesData.Add(4);
                    zombiesData.Add(6);
                    zombiesData.Add(5);
                    zombiesData.Add(5);
                    zombiesData.Add(6);
                    zombiesData.Add(6);
                    zombiesData.Add(5);
                    zombiesData.Add(5);
                    zombiesData.Add(6);
                    zombiesData.Add(6);
                }
                break;
            case 30:
            case 31:
            case 32:
            case 33:
            case 34:
                zombiesData.Add(3);
                zombiesData.Add(3);
                zombiesData.Add(5);
                zombiesData.Add(5);
                zombiesData.Add(4);
                zombiesData.Add(5);
                zombiesData.Add(4);
                zombiesData.Add(6);
                zombiesData.Add(5);
                zombiesData.Add(5);
                zombiesData.Add(6);
                zombiesData.Add(6);
                for (int i = 0; i < 3; i++)
                {
                    zombiesData.Add(5);
                    zombiesData.Add(5);
                    zombiesData.Add(6);
                    zombiesData.Add(6);
                    zombiesData.Add(7);
                    zombiesData.Add(5);
                    zombiesData.Add(5);
                    zombiesData.Add(7);
                    zombiesData.Add(8);
                    zombiesData.Add(8);
                    zombiesData.Add(7);
                    zombiesData.Add(6);
                    zombiesData.Add(6);
                    zombiesData.Add(7);
                    zombiesData.Add(5);
                    zombiesData.Add(5);
                    zombiesData.Add(7);
                    zombiesData.Add(8);
                    zombiesData.Add(8);
                }
                break;
            case 35:
            case 36:
            case 37:
            case 38:
            case 39:
                zombiesData.Add(5);
                zombiesData.Add(5);
                zombiesData.Add(6);
                zombiesData.Add(6);
                zombiesData.Add(7);
                zombiesData.Add(5);
                zombiesData.Add(5);
                zombiesData.Add(7);
                zombiesData.Add(8);
                // Levels 35 to 39 start with 9 entries and add five rounds of 13, giving 74 before
                // the second pass.
                for (int i = 0; i < 5; i++)
                {
                    zombiesData.Add(8);
                    zombiesData.Add(7);
                    zombiesData.Add(5);
                    zombiesData.Add(5);
                    zombiesData.Add(6);
                    zombiesData.Add(6);
                    zombiesData.Add(7);
                    zombiesData.Add(5);
                    zombiesData.Add(9);
                    zombiesData.Add(9);
                    zombiesData.Add(7);
                    zombiesData.Add(8);
                    zombiesData.Add(9);
                }
                break;
            case 40:
            case 41:
            case 42:
            case 43:
            case 44:
            case 45:
                zombiesData.Add(7);
                zombiesData.Add(5);
                zombiesData.Add(5);
                zombiesData.Add(7);
                zombiesData.Add(8);
                for (int i = 0; i < 2; i++)
                {
                    zombiesData.Add(8);
                    zombiesData.Add(7);
                    zombiesData.Add(5);
                    zombiesData.Add(6);
                    zombiesData.Add(7);
                    zombiesData.Add(9);
                    zombiesData.Add(10);
                    zombiesData.Add(10);
                    zombiesData.Add(10);
                }
                break;
            case 46:
            case 47:
            case 48:
            case 49:
            case 50:
                zombiesData.Add(7);
                zombiesData.Add(6);
                zombiesData.Add(6);
                zombiesData.Add(7);
                zombiesData.Add(8);
                zombiesData.Add(7);
                zombiesData.Add(9);
                zombiesData.Add(9);
                zombiesData.Add(7);
                zombiesData.Add(8);
                for (int i = 0; i < 2; i++)
                {
                    zombiesData.Add(5);
                    zombiesData.Add(6);
                    zombiesData.Add(7);
                    zombiesData.Add(9);
                    zombiesData.Add(10);
                    zombiesData.Add(10);
                    zombiesData.Add(10);
                    zombiesData.Add(11);
                    zombiesData.Add(11);
                    zombiesData.Add(11);
                }
                break;
            case 51:
            case 52:
            case 53:
            case 54:
            case 55:
                zombiesData.Add(7);
                zombiesData.Add(6);
                zombiesData.Add(6);
                zombiesData.Add(7);
                zombiesData.Add(9);
                zombiesData.Add(6);
                zombiesData.Add(9);
                zombiesData.Add(8);
                zombiesData.Add(9);
                for (int i = 0; i < 2; i++)
                {
                    zombiesData.Add(5);
                    zombiesData.Add(6);
                    zombiesData.Add(7);
                    zombiesData.Add(9);
                    zombiesData.Add(10);
                    zombiesData.Add(10);
                    zombiesData.Add(10);
                    zombiesData.Add(11);
                    zombiesData.Add(11);
                    zombiesData.Add(11);
                }
                break;
            case 56:
            case 57:
            case 58:
            case 59:
            case 60:
                zombiesData.Add(9);
                zombiesData.Add(6);
                zombiesData.Add(9);
                zombiesData.Add(8);
                zombiesData.Add(9);
                for (int i = 0; i < 3; i++)
                {
                    zombiesData.Add(8);
                    zombiesData.Add(6);
                    zombiesData.Add(7);
                    zombiesData.Add(9);
                    zombiesData.Add(10);
                    zombiesData.Add(10);
                    zombiesData.Add(10);
                    zombiesData.Add(11);
                    zombiesData.Add(11);
                    zombiesData.Add(12);
                }
                break;
            case 61:
            case 62:
            case 63:
            case 64:
            case 65:
                zombiesData.Add(9);
                zombiesData.Add(6);
                zombiesData.Add(7);
                zombiesData.Add(8);
                zombiesData.Add(7);
                zombiesData.Add(6);
                zombiesData.Add(9);
                zombiesData.Add(8);
                for (int i = 0; i < 3; i++)
                {
                    zombiesData.Add(6);
                    zombiesData.Add(7);
                    zombiesData.Add(9);
                    zombiesData.Add(10);
                    zombiesData.Add(10);
                    zombiesData.Add(10);
                    zombiesData.Add(11);
                    zombiesData.Add(11);
                    zombiesData.Add(12);
                    zombiesData.Add(10);
                    zombiesData.Add(11);
                    zombiesData.Add(12);
                }
                break;
            case 66:
            case 67:
            case 68:
            case 69:
            case 70:
                zombiesData.Add(9);
                zombiesData.Add(6);
                zombiesData.Add(7);
                zombiesData.Add(8);
                zombiesData.Add(9);
                zombiesData.Add(10);
                zombiesData.Add(9);
                zombiesData.Add(11);
                for (int i = 0; i < 3; i++)
                {
                    zombiesData.Add(6);
                    zombiesData.Add(7);
                    zombiesData.Add(9);
                    zombiesData.Add(10);
                    zombiesData.Add(10);
                    zombiesData.Add(11);
                    zombiesData.Add(11);
                    zombiesData.Add(12);
                    zombiesData.Add(10);
                    zombiesData.Add(11);
                    zombiesData.Add(12);
                    zombiesData.Add(13);
                    zombiesData.Add(13);

                }
                break;
            case 71:
            case 72:
            case 73:
            case 74:
            case 75:
                zombiesData.Add(9);
                zombiesData.Add(6);
                zombiesData.Add(7);
                zombiesData.Add(9);
                zombiesData.Add(6);
                zombiesData.Add(7);
                zombiesData.Add(8);
                zombiesData.Add(9);
                zombiesData.Add(10);
                zombiesData.Add(9);
                zombiesData.Add(11);
                for (int i = 0; i < 3; i++)
                {
                    zombiesData.Add(6);
                    zombiesData.Add(7);
                    zombiesData.Add(9);
                    zombiesData.Add(10);
                    zombiesData.Add(10);
                    zombiesData.Add(11);
                    zombiesData.Add(11);
                    zombiesData.Add(12);
                    zombiesData.Add(10);
                    zombiesData.Add(11);
                    zombiesData.Add(12);
                    zombiesData.Add(11);
                    zombiesData.Add(11);
                    zombiesData.Add(12);
                    zombiesData.Add(13);
                    zombiesData.Add(13);

                }
                break;
            case 76:
            case 77:
            case 78:
            case 79:
            case 80:
                zombiesData.Add(9);
                zombiesData.Add(6);
                zombiesData.Add(7);
                zombiesData.Add(9);
                zombiesData.Add(6);
                zombiesData.Add(7);
                zombiesData.Add(8);
                zombiesData.Add(9);
                zombiesData.Add(6);
                zombiesData.Add(7);
                zombiesData.Add(8);
                zombiesData.Add(9);
                zombiesData.Add(10);
                zombiesData.Add(9);
                zombiesData.Add(11);
                for (int i = 0; i < 3; i++)
                {
                    zombiesData.Add(6);
                    zombiesData.Add(7);
                    zombiesData.Add(9);
                    zombiesData.Add(10);
                    zombiesData.Add(10);
                    zombiesData.Add(11);
                    zombiesData.Add(12);
                    zombiesData.Add(10);
                    zombiesData.Add(11);
                    zombiesData.Add(11);
                    zombiesData.Add(11);
                    zombiesData.Add(12);
                    zombiesData.Add(10);
                    zombiesData.Add(11);
                    zombiesData.Add(12);
                    zombiesData.Add(11);
                    zombiesData.Add(11);
                    zombiesData.Add(12);
                    zombiesData.Add(13);
                    zombiesData.Add(13);
                }
                break;
            case 81:
            case 82:
            case 83:
            case 84:
            case 85:
                zombiesData.Add(9);
                zombiesData.Add(6);
                zombiesData.Add(7);
                zombiesData.Add(9);
                zombiesData.Add(6);
                zombiesData.Add(7);
                zombiesData.Add(8);
                zombiesData.Add(9);
                zombiesData.Add(10);
                zombiesData.Add(9);
                zombiesData.Add(11);
                for (int i = 0; i < 4; i++)
                {
                    zombiesData.Add(6);
                    zombiesData.Add(7);
                    zombiesData.Add(9);
                    zombiesData.Add(10);
                    zombiesData.Add(10);
                    zombiesData.Add(11);
                    zombiesData.Add(12);
                    zombiesData.Add(10);
                    zombiesData.Add(11);
                    zombiesData.Add(11);
                    zombiesData.Add(11);
                    zombiesData.Add(12);
                    zombiesData.Add(10);
                    zombiesData.Add(11);
                    zombiesData.Add(12);
                    zombiesData.Add(11);
                    zombiesData.Add(11);
                    zombiesData.Add(12);
                    zombiesData.Add(13);
                    zombiesData.Add(13);
                }
                break;
            case 86:
            case 87:
            case 88:
            case 89:
                zombiesData.Add(9);
                zombiesData.Add(6);
                zombiesData.Add(7);
                zombiesData.Add(9);
                zombiesData.Add(6);
                zombiesData.Add(7);
                zombiesData.Add(8);
                zombiesData.Add(9);
                zombiesData.Add(10);
                zombiesData.Add(9);
                zombiesData.Add(11);
                for (int i = 0; i < 4; i++)
                {
                    zombiesData.Add(4);
                    zombiesData.Add(5);
                    zombiesData.Add(6);
                    zombiesData.Add(4);
                    zombiesData.Add(7);
                    zombiesData.Add(6);
                    zombiesData.Add(7);
                    zombiesData.Add(9);
                    zombiesData.Add(10);
                    zombiesData.Add(10);
                    zombiesData.Add(11);
                    zombiesData.Add(12);
                    zombiesData.Add(10);
                    zombiesData.Add(11);
                    zombiesData.Add(11);
                    zombiesData.Add(11);
                    zombiesData.Add(12);
                    zombiesData.Add(10);
                    zombiesData.Add(11);
                    zombiesData.Add(12);
                    zombiesData.Add(11);
                    zombiesData.Add(11);
                    zombiesData.Add(12);
                    zombiesData.Add(13);
                    zombiesData.Add(13);
                }
                break;
            case 90:
            case 91:
            case 92:
            case 93:
            case 94:
                zombiesData.Add(7);
                zombiesData.Add(8);
                zombiesData.Add(9);
                zombiesData.Add(9);
                zombiesData.Add(6);
                zombiesData.Add(7);
                zombiesData.Add(9);
                zombiesData.Add(6);
                zombiesData.Add(7);
                zombiesData.Add(8);
                zombiesData.Add(9);
                zombiesData.Add(10);
                zombiesData.Add(9);
                zombiesData.Add(11);
                for (int i = 0; i < 5; i++)
                {
                    zombiesData.Add(4);
                    zombiesData.Add(5);
                    zombiesData.Add(6);
                    zombiesData.Add(4);
                    zombiesData.Add(7);
                    zombiesData.Add(6);
                    zombiesData.Add(7);
                    zombiesData.Add(9);
                    zombiesData.Add(10);
                    zombiesData.Add(10);
                    zombiesData.Add(11);
                    zombiesData.Add(12);
                    zombiesData.Add(10);
                    zombiesData.Add(11);
                    zombiesData.Add(11);
                    zombiesData.Add(11);
                    zombiesData.Add(12);
                    zombiesData.Add(10);
                    zombiesData.Add(11);
                    zombiesData.Add(12);
                    zombiesData.Add(11);
                    zombiesData.Add(11);
                    zombiesData.Add(12);
                    zombiesData.Add(13);
                    zombiesData.Add(13);
                }
                break;
            case 95:
            case 96:
            case 97:
            case 98:
            case 99:
            case 100:
                for (int i = 0; i < 3; i++)
                {
                    zombiesData.Add(4);
                    zombiesData.Add(5);
                    zombiesData.Add(6);
                    zombiesData.Add(4);
                    zombiesData.Add(7);
                    zombiesData.Add(6);
                    zombiesData.Add(7);
                    zombiesData.Add(9);
                    zombiesData.Add(7);
                    zombiesData.Add(8);
                    zombiesData.Add(9);
                    zombiesData.Add(9);
                    zombiesData.Add(6);
                    zombiesData.Add(7);
                    zombiesData.Add(9);
                    zombiesData.Add(6);
                    zombiesData.Add(7);
                    zombiesData.Add(8);
                    zombiesData.Add(9);
                    zombiesData.Add(10);
                    zombiesData.Add(9);
                    zombiesData.Add(11);
                    zombiesData.Add(10);
                    zombiesData.Add(10);
                    zombiesData.Add(11);
                    zombiesData.Add(12);
                    zombiesData.Add(10);
                    zombiesData.Add(11);
                    zombiesData.Add(11);
                    zombiesData.Add(11);
                    zombiesData.Add(12);
                    zombiesData.Add(10);
                    zombiesData.Add(11);
                    zombiesData.Add(12);
                    zombiesData.Add(11);
                    zombiesData.Add(11);
                    zombiesData.Add(12);
                    zombiesData.Add(13);
                    zombiesData.Add(13);
                }
                break;
            // Levels above 100 or below 0 get 100 random indexes from 0 to 12, since the integer
            // Random.Range excludes 13.
            default:
                for (int i = 0; i < 100; i++)
                {
                    int item = UnityEngine.Random.Range(0, 13);
                    zombiesData.Add(item);
                }
                break;
        }

        // Second pass appends higher prefab indexes on top of the base wave. Level 15 adds one 14
        // to its 48 base entries, so its wave has 49 zombies; levels 0 to 14 add nothing.
        switch (Utils.GAME_LEVEL)
        {
            case 0:
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
                break;
            case 15:
                zombiesData.Add(14);
                break;
            case 16:
            case 17:
            case 18:
            case 19:
                zombiesData.Add(14);
                zombiesData.Add(14);
                break;
            case 20:
            case 21:
            case 22:
            case 23:
            case 24:
                zombiesData.Add(14);
                zombiesData.Add(14);
                zombiesData.Add(14);
                zombiesData.Add(14);
                break;
            case 25:
                zombiesData.Add(15);
                break;
            case 26:
            case 27:
            case 28:
                zombiesData.Add(14);
                zombiesData.Add(15);
                zombiesData.Add(15);
                break;
            case 29:
            case 30:
            case 31:
                zombiesData.Add(14);
                zombiesData.Add(14);
                zombiesData.Add(15);
                zombiesData.Add(15);
                break;
            case 32:
                zombiesData.Add(16);
                break;
            case 33:
            case 34:
            case 35:
            case 36:
                zombiesData.Add(14);
                zombiesData.Add(15);
                zombiesData.Add(15);
                zombiesData.Add(16);
                zombiesData.Add(16);

                break;
            case 37:
            case 38:
            case 39:
            case 40:
                zombiesData.Add(14);
                zombiesData.Add(15);
                zombiesData.Add(15);
                zombiesData.Add(16);
                zombiesData.Add(16);
                zombiesData.Add(16);
                zombiesData.Add(16);

                break;
            case 41:
                zombiesData.Add(17);
                for (int i = 0; i < 6; i++)
                {
                    // Integer Random.Range(14, 16) yields 14 or 15, so level 41 gets one 17
                    // followed by six picks from those two values.
                    zombiesData.Add(Random.Range(14, 16));
                }
                break;
            case 42:
            case 43:
            case 44:
            case 45:
                zombiesData.Add(17);
                zombiesData.Add(17);
                zombiesData.Add(17);

                break;
            case 46:
                zombiesData.Add(18);
                for (int i = 0; i < 5; i++)
                {
                    // Each round adds one pick from 14 or 15 and one from 14 to 16, so level 46
                    // gets one 18 and ten random picks.
                    zombiesData.Add(Random.Range(14, 16));
                    zombiesData.Add(Random.Range(14, 17));
                }
                break;
            case 47:
            case 48:
            case 49:
                zombiesData.Add(18);
                zombiesData.Add(18);
                break;
            case 50:
            case 51:
            case 52:
                zombiesData.Add(18);
                zombiesData.Add(18);

                break;
            case 53:
                zombiesData.Add(19);
                for (int i = 0; i < 5; i++)
                {
                    zombiesData.Add(Random.Range(14, 16));
                    zombiesData.Add(Random.Range(14, 17));
                    zombiesData.Add(Random.Range(14, 18));
                }
                break;
            case 54:
            case 55:
            case 56:
            case 57:
                zombiesData.Add(19);
                zombiesData.Add(19);
                zombiesData.Add(19);

                break;
            case 58:
                zombiesData.Add(20);
                for (int i = 0; i < 4; i++)
                {
                    zombiesData.Add(Random.Range(14, 16));
                    zombiesData.Add(Random.Range(14, 17));
                    zombiesData.Add(Random.Range(14, 18));
                    zombiesData.Add(Random.Range(14, 19));
                }
                break;
            case 59:
            case 60:
            case 61:
            case 62:
            case 63:
                zombiesData.Add(20);
                zombiesData.Add(20);
                zombiesData.Add(20);
                break;
            case 64:
            case 65:
            case 66:
            case 67:
            case 68:
                zombiesData.Add(20);
                zombiesData.Add(20);
                zombiesData.Add(20);
                break;
            case 69:
                zombiesData.Add(21);
                for (int i = 0; i < 4; i++)
                {
                    zombiesData.Add(Random.Range(14, 16));
                    zombiesData.Add(Random.Range(14, 17));
                    zombiesData.Add(Random.Range(14, 18));
                    zombiesData.Add(Random.Range(14, 19));
                    zombiesData.Add(Random.Range(14, 20));
                }
                break;
            case 70:
            case 71:
            case 72:
            case 73:
            case 74:
                zombiesData.Add(21);
                zombiesData.Add(21);
                zombiesData.Add(21);

                break;
            case 75:
            case 76:
            case 77:
            case 78:
            case 79:
            case 80:
            case 81:
            case 82:
                zombiesData.Add(21);
                zombiesData.Add(21);
                zombiesData.Add(21);
                zombiesData.Add(21);
                break;
            case 83:
                zombiesData.Add(22);
                for (int i = 0; i < 4; i++)
                {
                    zombiesData.Add(Random.Range(14, 16));
                    zombiesData.Add(Random.Range(14, 17));
                    zombiesData.Add(Random.Range(14, 18));
                    zombiesData.Add(Random.Range(14, 19));
                    zombiesData.Add(Random.Range(14, 20));
                    zombiesData.Add(Random.Range(14, 21));
                }
                break;
            case 84:
            case 85:
            case 86:
            case 87:
                zombiesData.Add(22);
                zombiesData.Add(22);
                zombiesData.Add(22);
                break;
            case 88:
            case 89:
            case 90:
                zombiesData.Add(22);
                zombiesData.Add(22);
                zombiesData.Add(22);
                zombiesData.Add(22);
                zombiesData.Add(22);
                break;
            case 91:
                zombiesData.Add(23);
                for (int i = 0; i < 4; i++)
                {
                    zombiesData.Add(Random.Range(14, 16));
                    zombiesData.Add(Random.Range(14, 17));
                    zombiesData.Add(Random.Range(14, 18));
                    zombiesData.Add(Random.Range(14, 19));
                    zombiesData.Add(Random.Range(14, 20));
                    zombiesData.Add(Random.Range(14, 21));
                    zombiesData.Add(Random.Range(14, 22));
                }
                break;
            case 92:
            case 93:
            case 94:
            case 95:
            case 96:
            case 97:
            case 98:
            case 99:
                zombiesData.Add(23);
                zombiesData.Add(23);
                zombiesData.Add(23);
                for (int i = 0; i < 10; i++)
                {
                    // Picks run from 14 to 23, the bound 24 being excluded.
                    zombiesData.Add(Random.Range(14, 24));
                }
                break;
            // Level 100 and any level outside 0 to 99 land here and get 20 picks from 14 to 23.
            default:
                for (int i = 0; i < 20; i++)
                {
                    int item = UnityEngine.Random.Range(14, 24);
                    zombiesData.Add(item);
                }
                break;
        }

        // Starts only once zombiesData is complete, because StartGame reads its count for the
        // counter and for totalZombie.
        StartCoroutine(StartGame());
    }

    /// <summary>
    /// Opening sequence: sets up the HUD and item slots, then shows LetGo's children 0 to 2 for 1.2
    /// s each and child 3 last, so LetGo needs at least four children. After that it shows the
    /// zombie counter, fixes totalZombie to the wave size, starts leaf drops one second later and
    /// zombie spawning two seconds after that. All waits use scaled time, so a pause holds the
    /// sequence.
    /// </summary>
    private IEnumerator StartGame()
    {
        SetUpPlantUI();
        // Runs alongside the countdown; the item slots are built about one second in.
        StartCoroutine(SwampItemIE());

        yield return new WaitForSeconds(1f);
        for (int i = 0; i < 3; i++)
        {
            LetGo.transform.GetChild(i).gameObject.SetActive(true);
            yield return new WaitForSeconds(1.2f);
            LetGo.transform.GetChild(i).gameObject.SetActive(false);
        }
        LetGo.transform.GetChild(3).gameObject.SetActive(true);
        yield return new WaitForSeconds(1.2f);
        LetGo.transform.GetChild(3).gameObject.SetActive(false);
        LetGo.SetActive(false);
        SoundManager.instance.PlayGamePlay_Read();
        ZombieNumber.SetActive(true);
        ZombieNumber.GetComponentInChildren<Text>().text = string.Empty + zombiesData.Count;
        totalZombie = zombiesData.Count;
        yield return new WaitForSeconds(1f);
        StartCoroutine(SwampLeaf());
        yield return new WaitForSeconds(2f);
        StartCoroutine(SwampZombiewIE());
    }
    /// <summary>
    /// //SetUp Uí
    /// </summary>
    private void SetUpPlantUI()
    {
        // Shows the "game_level" string read from PlayerPrefs followed by the one-based level, so
        // GAME_LEVEL 4 appends 5.
        txtTime.text = PlayerPrefs.GetString("game_level") + (Utils.GAME_LEVEL + 1);
        txtLeaf.text = string.Empty + LeafNumber;
        txtScore.text = string.Empty + 0;
        UIHeards[0].SetActive(HeardNumber >= 1);
        UIHeards[1].SetActive(HeardNumber >= 2);
        UIHeards[2].SetActive(HeardNumber >= 3);
    }

    /// <summary>
    /// Khối phương thức để Set up plant
    /// </summary>
    /// <param name="id"></param>
    public void ItemPlantClick(int id)
    {
        // Press on plant slot id. The slot is recorded even while cooling down, and a drag object
        // carrying the plant id is created only when the slot is ready and enough leaves are held;
        // with too few leaves LimitCheck plays "het" instead. The description is shown in every
        // case and hidden again in ItemPlantUp.
        PlantUiID = id;
        if (!ListPlantUI[id].GetComponent<ItemPlantPlay>().isCoolDown())
        {
            if (LeafNumber >= plantBattleData[id].SoLaCay)
            {
                ItemDrag = Instantiate(ItemDragPrefab);
                ItemDrag.GetComponent<ItemDrag>().setId(plantBattleData[id].id);
            }
            else
            {
                LimitCheck.GetComponent<Animator>().SetTrigger("het");
            }
        }
        ShowTitle(plantBattleData[id].content);

    }

    /// <summary>
    /// Called while dragging: converts the pointer to world space, flattens z to 0 and activates
    /// the drag object. Does nothing when the press created no drag object.
    /// </summary>
    public void ItemPlantDrag()
    {
        Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (ItemDrag != null)
        {
            ItemDrag.transform.position = new Vector3(pos.x, pos.y, 0);
            ItemDrag.SetActive(true);
        }
    }

    /// <summary>
    /// Release: places the dragged plant on the tile last reported by updateCurrent and destroys
    /// the drag object either way. With OdatId at -1 nothing is placed and no leaves are spent. The
    /// info panel is hidden even when no drag object exists.
    /// </summary>
    public void ItemPlantUp()
    {
        if (ItemDrag != null)
        {
            int plantId = ItemDrag.GetComponent<ItemDrag>().getId();
            SwampPlant(plantId, OdatId);
            Destroy(ItemDrag);
        }
        HidenTitle();
    }

    /// <summary>
    /// Places plant plantId on tile OdatId, and only when a tile is set. Stats come from data.cay
    /// with plantId used as the list index. The leaf check already happened in ItemPlantClick, so
    /// none is made here.
    /// </summary>
    private void SwampPlant(int plantId, int OdatId)
    {
        if (OdatId != -1)
        {
            GameObject plants = Instantiate(PlantsPrefab[plantId], transform);
            // The plant sits 0.1 below the tile's centre.
            plants.transform.position = new Vector3(ListOdat[OdatId].transform.position.x,
                ListOdat[OdatId].transform.position.y - 0.1f,
                ListOdat[OdatId].transform.position.z);
            plants.GetComponent<PlantBase>().id = plantId;
            plants.GetComponent<PlantBase>().damage = data.cay[plantId].getTanCong();
            plants.GetComponent<PlantBase>().MaxHP = data.cay[plantId].getSinhLuc();
            Debug.Log(data.cay[plantId].name + "," + plantId);
            plants.GetComponent<PlantBase>().hp = data.cay[plantId].getSinhLuc();
            plants.GetComponent<PlantBase>().cooldown = data.cay[plantId].DelayAttack;
            plants.GetComponent<PlantBase>().odatId = OdatId;
            // Passes the tile's Hang value to the plant.
            plants.GetComponent<PlantBase>().setHang(ListOdat[OdatId].GetComponent<Odat>().Hang);
            // The tile's tag is the row tag that healing, skill targeting and effects match on.
            plants.tag = ListOdat[OdatId].tag;
            //pad data
            PlantsList.Add(plants);
            //update odat

            ListPlantUI[PlantUiID].GetComponent<ItemPlantPlay>().hasCreatePlant();
            // Marks the tile as occupied; removePlant clears the mark.
            ListOdat[OdatId].GetComponent<Odat>().hasPlant(true);
            plants.SetActive(true);
            //upd UI
            GameObject SubText = Instantiate(TextSubPreb, LimitCheck);
            // Floating text shows the cost, such as "-50" for a plant whose SoLaCay is 50, before
            // the leaves are deducted.
            SubText.GetComponentInChildren<Text>().text = "-" + data.cay[plantId].SoLaCay;
            LeafNumber -= data.cay[plantId].SoLaCay;
            txtLeaf.text = string.Empty + LeafNumber;
            // Each planting grants 11 player experience through increatePlayerExp, which saves.
            increatePlayerExp(11);

        }
    }
    private IEnumerator TimeGameIE()
    {
        curTime = StartTimeGame;
        while (curTime > 0)
        {
            curTime--;
            yield return new WaitForSeconds(1);
            txtTime.text = Utils.FloatToTime(curTime, "#0:00");
        }
    }

    /// <summary>
    /// Records the tile index SwampPlant will use on the next release.
    /// </summary>
    public void updateCurrent(int id)
    {
        OdatId = id;
    }

    /// <summary>
    /// Frees the tile so it can be planted again, drops the plant from PlantsList so healing and
    /// skills stop reaching it, then destroys it.
    /// </summary>
    public void removePlant(int odatId, GameObject plant)
    {
        Debug.Log(odatId);
        ListOdat[odatId].GetComponent<Odat>().hasPlant(false);
        PlantsList.Remove(plant);
        Destroy(plant);
    }

    /// <summary>
    /// Heals every placed plant with the same tag, that is the same row, as bongcai, including
    /// bongcai itself when it is in PlantsList. Entries already destroyed compare equal to null and
    /// are skipped.
    /// </summary>
    public void upHPAll(int hp, GameObject bongcai)
    {
        foreach (var item in PlantsList)
        {
            if (item != null && item.tag == bongcai.tag)
            {
                item.GetComponent<PlantBase>().increateHp(hp);
            }
        }
    }

    /// <summary>
    /// The close button opens the pause panel, which also banks the loot so far.
    /// </summary>
    public void closeClick()
    {
        SoundManager.instance.PlaySoundUIByClick();
        ShowPause();
    }

    /// <summary>
    /// Spawns the whole wave in order after a six-second lead-in. The wait after each spawn depends
    /// on the share already spawned: below 20% it is MaxTime, from 20% to under 70% it is subTime,
    /// shrinking by 0.05 per spawn and never under MinTime, and from 70% on it is FinalTime. Only
    /// one branch runs per spawn because pecent does not change during a wait. With 49 zombies the
    /// 10th spawn gives 10/49 ≈ 0.204 and waits 9.95 s, and the 35th gives ≈ 0.714 and waits 1.5 s.
    /// </summary>
    private IEnumerator SwampZombiewIE()
    {
        float pecent = ((float)count / (float)zombiesData.Count);
        yield return new WaitForSeconds(6);
        // The middle phase starts from the full MaxTime, then shrinks with each spawn.
        subTime = MaxTime;
        while (count < zombiesData.Count)
        {
            SwampZombie();
            pecent = ((float)count / (float)zombiesData.Count);
            if (pecent < 0.2f)
            {
                yield return new WaitForSeconds(MaxTime);
                print("Begin");
            }
            if (pecent >= 0.2f && pecent < 0.7f)
            {
                subTime -= subByTime;
                if (subTime < MinTime)
                {
                    subTime = MinTime;
                }
                yield return new WaitForSeconds(subTime);
                print("MID");
            }
            if (pecent >= 0.7f)
            {
                yield return new WaitForSeconds(FinalTime);
                print("End");
            }
        }
    }

    /// <summary>
    /// Spawns the zombie at zombiesData[count] at a random one of four spawn points, copies the
    /// point's tag and sends "SetHang" with row 1 to 4, registers it and advances count. The
    /// counter shows zombies still to spawn, so after the 10th of 49 it reads 39.
    /// </summary>
    private void SwampZombie()
    {
        int zombieType = zombiesData[count];
        GameObject zombie = Instantiate(ZombiesPrefab[zombieType]);
        int rand = UnityEngine.Random.Range(0, 4);
        zombie.transform.position = new Vector3(SwampPoints[rand].position.x, SwampPoints[rand].position.y, 0);
        zombie.SetActive(true);
        zombie.tag = SwampPoints[rand].tag;
        zombie.SendMessage("SetHang", rand + 1);
        ZombieList.Add(zombie);
        count++;
        ZombieNumber.GetComponentInChildren<Text>().text = string.Empty + (zombiesData.Count - count);
    }

    /// <summary>
    /// Handles a zombie leaving play. One roll picks a loot path and each path rolls again: below
    /// 0.15 is the ruby path with a 10% drop, so 1.5% overall; above 0.15 and below 0.7 is the gold
    /// path with 50%, so 27.5% overall; the rest is the item path with 30%, so about 9% overall. A
    /// roll of exactly 0.15 takes the item path. The zombie then explodes, is destroyed and lowers
    /// totalZombie.
    /// </summary>
    public void killZombies(GameObject zombie)
    {
        ZombieList.Remove(zombie);
        float rand = UnityEngine.Random.Range(0, 1f);
        if (rand < 0.15f)
        {
            DropRuby(zombie);
        }
        else if (rand > 0.15f && rand < 0.7f)
        {
            DropGold(zombie);

        }
        else
        {
            DropItem(zombie);
        }
        CreateBoomEffect(zombie);
        Destroy(zombie);
        SoundManager.instance.GamePlaySound_InGame(4);
        totalZombie--;
        // Escaped zombies also arrive here from RemoveHead and count toward the total. If the last
        // zombie takes the final heart, HeardNumber is already 0 here, so the game-over panel
        // stays and no win follows.
        if(totalZombie <= 0 && HeardNumber > 0)
        {
            SaveLevel();
        }
    }

    /// <summary>
    /// Explosion appears 0.2 above the zombie and gets the zombie's tag through setTagLayerSprite
    /// so it matches the row.
    /// </summary>
    private void CreateBoomEffect(GameObject zombie)
    {
        GameObject boomEffect = Instantiate(BomEffectPrefab);
        boomEffect.transform.position = new Vector3(zombie.transform.position.x, zombie.transform.position.y + 0.2f, zombie.transform.position.z);
        boomEffect.GetComponent<EffectDestroy>().setTagLayerSprite(zombie.tag);
        boomEffect.SetActive(true);
    }

    /// <summary>
    /// Khối Drop
    /// </summary>
    /// <param name="zombie"></param>
    private void DropItem(GameObject zombie)
    {
        // Item path: with a 30% chance one of the first five ItemPrefab entries drops. Every drop
        // is shifted up to 0.5 sideways and lifted 0.6, and takes the zombie's tag so it belongs
        // to that row.
        float rand = UnityEngine.Random.Range(0, 1f);
        if (rand < 0.3f)
        {
            GameObject item = Instantiate(ItemPrefab[UnityEngine.Random.Range(0, 5)]);
            item.transform.position = new Vector3(zombie.transform.position.x + UnityEngine.Random.Range(-0.5f, 0.5f), zombie.transform.position.y + 0.6f, 0);
            item.tag = zombie.tag;
            item.SetActive(true);
        }
    }

    private void DropRuby(GameObject zombie)
    {
        // Ruby path: a ruby drops with a 10% chance.
        float rand = UnityEngine.Random.Range(0, 1f);
        if (rand < 0.1f)
        {
            GameObject item = Instantiate(RubyPrefab);
            item.transform.position = new Vector3(zombie.transform.position.x + UnityEngine.Random.Range(-0.5f, 0.5f), zombie.transform.position.y + 0.6f, 0);
            item.tag = zombie.tag;
            item.SetActive(true);
        }
    }
    private void DropGold(GameObject zombie)
    {
        // Gold path: gold drops with a 50% chance; the amount is rolled later, at pickup in
        // updateGold.
        float rand = UnityEngine.Random.Range(0, 1f);
        if (rand < 0.5f)
        {
            GameObject item = Instantiate(GoldPrefab);
            item.transform.position = new Vector3(zombie.transform.position.x + UnityEngine.Random.Range(-0.5f, 0.5f), zombie.transform.position.y + 0.6f, 0);
            item.tag = zombie.tag;
            item.SetActive(true);
        }
    }


    /// <summary>
    /// Khối phương thức hiển thị hình ảnh
    /// </summary>
    public void RemoveHead(GameObject zombie)
    {
        // A zombie reached the end: costs one heart, clamped at 0, and opens the game-over panel
        // at 0. The icons update, then the zombie goes to killZombies, so it is destroyed, may
        // drop loot and counts toward totalZombie. The Remove here is repeated in killZombies;
        // List.Remove returns false for a missing entry and changes nothing.
        if (zombie != null)
        {
            HeardNumber--;
            if (HeardNumber <= 0)
            {
                HeardNumber = 0;
                Debug.Log("Game Finish");
                ShowGameOver();
            }
            UIHeards[0].SetActive(HeardNumber >= 1);
            UIHeards[1].SetActive(HeardNumber >= 2);
            UIHeards[2].SetActive(HeardNumber >= 3);
            ZombieList.Remove(zombie);
            killZombies(zombie);
        }

    }
    /// <summary>
    /// Shows the text in the info panel by setting the Animator bool "show"; HidenTitle clears it.
    /// </summary>
    public void ShowTitle(string text)
    {
        txtInfo.text = text;
        Info.GetComponent<Animator>().SetBool("show", true);
    }
    public void HidenTitle()
    {
        Info.GetComponent<Animator>().SetBool("show", false);
    }

    /// <summary>
    /// Drops a leaf every eight scaled seconds into a random row Hang1 to Hang4. The loop has no
    /// exit and stops only when this object is destroyed or the scene unloads.
    /// </summary>
    private IEnumerator SwampLeaf()
    {
        while (true)
        {
            yield return new WaitForSeconds(8f);
            GameObject leaf = Instantiate(LeftDrop);
            int tag = UnityEngine.Random.Range(0, 4);
            switch (tag)
            {
                case 0:
                    leaf.tag = "Hang1";
                    break;
                case 1:
                    leaf.tag = "Hang2";
                    break;
                case 2:
                    leaf.tag = "Hang3";
                    break;
                case 3:
                    leaf.tag = "Hang4";
                    break;
                default:
                    leaf.tag = "Hang1";
                    break;
            }
            leaf.SetActive(true);
        }
    }


    /// <summary>
    /// Leaf collected: adds 5 leaves, refreshes the display and destroys the pickup.
    /// </summary>
    public void updateLeft(GameObject go)
    {
        LeafNumber += 5;
        txtLeaf.text = string.Empty + LeafNumber;
        Destroy(go);
    }

    /// <summary>
    /// Gold collected: adds 10 to 24 to the run's gold, since the integer Random.Range excludes 25.
    /// The total appears only on the end and pause panels.
    /// </summary>
    public void updateGold(GameObject go)
    {
        int rand = UnityEngine.Random.Range(10, 25);
        gold_level += rand;
        Destroy(go);
    }
    /// <summary>
    /// Counts a collected item by id 0 to 4; any other id only destroys the pickup.
    /// </summary>
    public void updateItem(GameObject go, int id)
    {
        switch (id)
        {
            case 0:
                itemKhien++;
                break;
            case 1:
                itemKiem++;
                break;
            case 2:
                itemHp++;
                break;
            case 3:
                itemBang++;
                break;
            case 4:
                itemTuva++;
                break;
        }
        Destroy(go);
    }
    /// <summary>
    /// Each ruby pickup adds exactly one.
    /// </summary>
    public void updateRuby(GameObject go)
    {
        ruby++;
        Destroy(go);
    }

    /// <summary>
    /// Pause: fills the quit panel, banks loot and freezes scaled time. Because addItemToStore adds
    /// only the growth since its last call, pausing several times never banks the same loot twice.
    /// </summary>
    public void ShowPause()
    {
        txtQuitGold.text = "x" + gold_level;
        txtQuitRuby.text = "x" + ruby;
        txtQuitKhien.text = "x" + itemKhien;
        txtQuitKiem.text = "x" + itemKiem;
        txtQuitMau.text = "x" + itemHp;
        txtQuitBang.text = "x" + itemBang;
        txtQuitTuva.text = "x" + itemTuva;
        addItemToStore();
        QuitGame.GetComponentInChildren<Animator>().SetBool("show", true);
        // With timeScale at 0, scaled WaitForSeconds no longer advance, so spawning, leaf drops
        // and countdowns freeze until a button sets it back to 1.
        Time.timeScale = 0;
    }

    /// <summary>
    /// Leaves for the menu. timeScale is global and survives scene loads, so it is reset here;
    /// LoadScene completes on a later frame, so setting it after the call still takes effect.
    /// </summary>
    public void PauseMenuClick()
    {
        SoundManager.instance.PlaySoundUIByClick();
        SceneManager.LoadScene("Menu");
        Time.timeScale = 1;
    }
    /// <summary>
    /// Reloads the Game scene with GAME_LEVEL unchanged, replaying the same level.
    /// </summary>
    public void PauseReplayClick()
    {
        SoundManager.instance.PlaySoundUIByClick();
        SceneManager.LoadScene("Game");
        Time.timeScale = 1;

    }
    /// <summary>
    /// Closes the pause panel and resumes. Loot banked when it opened stays saved, and lootSaved
    /// keeps it from being added again.
    /// </summary>
    public void PauseCloseClick()
    {
        SoundManager.instance.PlaySoundUIByClick();
        QuitGame.GetComponentInChildren<Animator>().SetBool("show", false);
        Time.timeScale = 1;
    }

    //////////////Kết thúc màn hình Pause
    public void ShowGameOver()
    {
        // Game over: shows a full-screen ad, fills the totals, banks loot and freezes time. Any
        // exception from the ad call is swallowed, so the panel still opens.
        try
        {
            MyAdvertisement.ShowFullNormal();
        }
        catch (System.Exception)
        {

        }
        txtGoGold.text = "x" + gold_level;
        txtGoRuby.text = "x" + ruby;
        txtGoKhien.text = "x" + itemKhien;
        txtGoKiem.text = "x" + itemKiem;
        txtGoMau.text = "x" + itemHp;
        txtGoBang.text = "x" + itemBang;
        txtToTuva.text = "x" + itemTuva;
        addItemToStore();
        GameOver.GetComponentInChildren<Animator>().SetBool("show", true);
        Time.timeScale = 0;
    }
    /// <summary>
    /// Replay after game over: reloads the same level and restores time.
    /// </summary>
    public void GOReplayClick()
    {
        SoundManager.instance.PlaySoundUIByClick();
        SceneManager.LoadScene("Game");
        Time.timeScale = 1;
    }
    /// <summary>
    /// Menu after game over; timeScale is restored because the panel froze it.
    /// </summary>
    public void GOMainMenuClick()
    {
        SoundManager.instance.PlaySoundUIByClick();
        SceneManager.LoadScene("Menu");
        Time.timeScale = 1;
    }

    /////kết thúc màn hình Gameover

    ////---------------START Màn hình win
    public void showWin()
    {
        // Win: shows the ad as in ShowGameOver, plays the win sound, fills every total including
        // diamon, banks loot and freezes time. diamon can still grow afterwards through
        // IncreateRuby, which refreshes txtDiamon and banks again.
        try
        {
            MyAdvertisement.ShowFullNormal();
        }
        catch (System.Exception)
        {

        }

        SoundManager.instance.PlayGamePlay_Win();
        txtGold.text = "x" + gold_level;
        txtRuby.text = "x" + ruby;
        txtKhien.text = "x" + itemKhien;
        txtKiem.text = "x" + itemKiem;
        txtMau.text = "x" + itemHp;
        txtBang.text = "x" + itemBang;
        txtTuva.text = "x" + itemTuva;
        txtDiamon.text = "x" + diamon;
        addItemToStore();
        GameWin.GetComponent<Animator>().SetBool("show", true);
        Time.timeScale = 0;
    }
    /// <summary>
    /// Banks the run's loot into the save. Each counter adds only its growth since the previous
    /// call, taken from lootSaved, then lootSaved takes the current totals and the whole PlayerData
    /// is written back. With 30 gold at a pause, 30 is added; at a win with 50 gold, 20 more is
    /// added, 50 in all. storeItems needs at least five entries, in the same order as the item
    /// counters.
    /// </summary>
    private void addItemToStore()
    {
        data.vang += gold_level - lootSaved[0];
        data.SoRuby += ruby - lootSaved[1];
        data.kimCuong += diamon - lootSaved[2];
        data.storeItems[0].soluong += itemKhien - lootSaved[3];
        data.storeItems[1].soluong += itemKiem - lootSaved[4];
        data.storeItems[2].soluong += itemHp - lootSaved[5];
        data.storeItems[3].soluong += itemBang - lootSaved[6];
        data.storeItems[4].soluong += itemTuva - lootSaved[7];
        // Order must match the reads above: gold, ruby, diamon, then the five item counters.
        lootSaved = new int[] { gold_level, ruby, diamon, itemKhien, itemKiem, itemHp, itemBang, itemTuva };
        PlayerPrefs.SetString(Utils.PREF_DATA, JsonUtility.ToJson(data));

    }

    /// <summary>
    /// Win panel to menu; restores time frozen by showWin.
    /// </summary>
    public void WindMenuClick()
    {
        SoundManager.instance.PlaySoundUIByClick();
        SceneManager.LoadScene("Menu");
        Time.timeScale = 1;
    }
    public void ReplayClick()
    {
        SoundManager.instance.PlaySoundUIByClick();
        SceneManager.LoadScene("Game");
        Time.timeScale = 1;
    }
    /// <summary>
    /// Next level: raises the static GAME_LEVEL before reloading, so the new Setup builds the next
    /// wave. Levels above 100 get the random waves from the default cases.
    /// </summary>
    public void NextClick()
    {
        SoundManager.instance.PlaySoundUIByClick();
        Utils.GAME_LEVEL++;
        SceneManager.LoadScene("Game");
        Time.timeScale = 1;
    }

    /////Kết thúc màn hình win
    private void SaveLevel()
    {
        // The default 1 means only level 0 is open. One more level unlocks only when the level
        // just won is the highest open one or beyond it and the cap is not reached. With unLock 3,
        // levels 0 to 2 are open: winning level 2 gives 4, while replaying level 0 leaves 3.
        int unLock = PlayerPrefs.GetInt(Utils.PREF_LEVEL_UNLOCK, 1);
        if (unLock< Utils.MAX_GAME_LEVEL && Utils.GAME_LEVEL >= (unLock - 1))
        {
            unLock += 1;
            PlayerPrefs.SetInt(Utils.PREF_LEVEL_UNLOCK, unLock);
        }
        showWin();
    }

    /// <summary>
    /// Adds experience to the plant at index id in data.cay. The threshold for level L is 1.2^L ×
    /// 100; above it the surplus is kept and the level rises by one. At level 2 the threshold is
    /// 144, so 140 plus 10 gives 150, leaving kinhNghiem 6 at level 3. At most one level per call,
    /// and landing exactly on the threshold does not level. Saves immediately.
    /// </summary>
    public void getListBattleData(int id, int exp)
    {   
        int curentEXP = data.cay[id].kinhNghiem;
        int level = data.cay[id].level;
        curentEXP += exp;
        if (curentEXP > Mathf.Pow(1.2f, level) * 100)
        {
            data.cay[id].kinhNghiem = curentEXP-(int)(Mathf.Pow(1.2f,level) * 100);
            data.cay[id].level += 1;
        }
        else
        {
            data.cay[id].kinhNghiem = curentEXP;
        }
        //upload
        PlayerPrefs.SetString(Utils.PREF_DATA, JsonUtility.ToJson(data));

    }

    /// <summary>
    /// Same rule for the player's own level. At level 0 the threshold is 100, so 95 plus 11 gives
    /// 106, leaving 6 at level 1. Planting calls it with 11 and item use with 10.
    /// </summary>
    public void increatePlayerExp(int exp)
    {
        data.kinhNghiem += exp;
        int curentEXP = data.kinhNghiem;
        if (curentEXP > Mathf.Pow(1.2f, data.level) * 100)
        {
            data.kinhNghiem = curentEXP - (int)(Mathf.Pow(1.2f, data.level) * 100);
            data.level++;
        }
          PlayerPrefs.SetString(Utils.PREF_DATA, JsonUtility.ToJson(data));
    }

    /// <summary>
    /// Press on item slot id. When the slot is ready it records the slot, creates a drag object
    /// carrying the item id and picks the target kind: item id 3 aims at zombies, others at plants.
    /// The info text shows in every case; on cooldown ItemUIID and the target kind keep their
    /// values, -1 after an earlier release.
    /// </summary>
    public void ItemSkillDown(int id)
    {
        if (!ItemsUI[id].GetComponent<ItemPlantPlay>().isCoolDown())
        {
            ItemUIID = id;
            ItemSkillUIDrag = Instantiate(ItemDragSkillPrefab);
            ItemSkillUIDrag.GetComponent<ItemDrop>().setId(listItem[id].id);
            switch (listItem[id].id)
            {
                case 3:
                    typeCurrentTagetSkill = 1;
                    break;
                default:
                    typeCurrentTagetSkill = 0;
                    break;
            }

        }
        ShowTitle(listItem[id].info);
    }

    /// <summary>
    /// While dragging: follows the pointer at z 0 and refreshes highlights. For plant skills every
    /// plant and its tile marker is cleared, then plants in the row set by SetCurrentTagetSkill are
    /// highlighted. For zombie skills every zombie is cleared, then all of them are highlighted
    /// once any target tag is set, whatever the row.
    /// </summary>
    public void ItemSkillDrag()
    {

        Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (ItemSkillUIDrag != null)
        {

            ItemSkillUIDrag.transform.position = new Vector3(pos.x, pos.y, 0);
            ItemSkillUIDrag.SetActive(true);
            switch (typeCurrentTagetSkill)
            {
                default:
                    foreach (var item in PlantsList)
                    {
                        item.GetComponent<PlantBase>().showEffect(false);
                        // Each plant's tile is found through its odatId, so the tile marker
                        // follows the plant.
                        ListOdat[item.GetComponent<PlantBase>().odatId].GetComponent<Odat>().effectTarget.SetActive(false);
                    }
                    if ((tagCurrentTagetSkill != string.Empty))
                    {
                        switch (listItem[ItemUIID].id)
                        {
                            case 3:
                                break;
                            default:
                                foreach (var item in PlantsList)
                                {
                                    if (item.tag == tagCurrentTagetSkill)
                                    {
                                        item.GetComponent<PlantBase>().showEffect(true);
                                        ListOdat[item.GetComponent<PlantBase>().odatId].GetComponent<Odat>().effectTarget.SetActive(true);
                                    }
                                }
                                break;
                        }

                    }
                    break;
                case 1:
                    foreach (var item in ZombieList)
                    {
                        item.SendMessage("ShowEffect", false);
                    }
                    if (tagCurrentTagetSkill != string.Empty)
                    {
                        foreach (var item in ZombieList)
                        {
                            item.SendMessage("ShowEffect", true);
                        }
                    }

                    break;
            }


        }
    }

    /// <summary>
    /// Release: applies the skill. Plant skills call effectSkill with the item id on every plant in
    /// the targeted row; the zombie skill, item 3, sends "TakeDebuf" to every live zombie.
    /// Highlights are cleared in both cases. The item is spent only when at least one target was
    /// reached; with no target tag, or an empty row, it is kept.
    /// </summary>
    public void ItemSkillUP()
    {
        bool isUse = false;
        switch (typeCurrentTagetSkill)
        {
            default:
                if (tagCurrentTagetSkill != string.Empty)
                {
                    switch (listItem[ItemUIID].id)
                    {
                        case 3:
                            break;
                        default:
                            foreach (var item in PlantsList)
                            {
                                if (item.tag == tagCurrentTagetSkill)
                                {
                                    item.GetComponent<PlantBase>().effectSkill(listItem[ItemUIID].id);
                                    isUse = true;
                                }
                            }
                            break;
                    }
                }
                foreach (var item in PlantsList)
                {
                    ListOdat[item.GetComponent<PlantBase>().odatId].GetComponent<Odat>().effectTarget.SetActive(false);
                    item.GetComponent<PlantBase>().showEffect(false);
                }
                break;
            case 1:
                if (tagCurrentTagetSkill != string.Empty)
                {
                    switch (listItem[ItemUIID].id)
                    {
                        case 3:
                            foreach (var item in ZombieList)
                            {
                                item.gameObject.SendMessage("TakeDebuf",listItem[ItemUIID].id);
                                isUse = true;                               
                            }
                            break;
                        default:
                            break;
                    }
                }
                foreach (var item in ZombieList)
                {
                    item.SendMessage("ShowEffect", false);
                }
                break;
        }

        // listItem entries are references to the Item objects in data.stackItems, so lowering
        // soluong lowers the saved stack itself. A stack of 2 becomes 1 and CreateIconItem then
        // lists it once. Saves, rebuilds the slots and grants 10 player experience.
        if (isUse)
        {
            listItem[ItemUIID].soluong--;
            data.SoItem--;
            PlayerPrefs.SetString(Utils.PREF_DATA, JsonUtility.ToJson(data));
            StartCoroutine(CreateIconItem(0));
            increatePlayerExp(10);
        }
        // Clears the drag state, so the next drag starts with no target row until
        // SetCurrentTagetSkill is called again.
        tagCurrentTagetSkill = string.Empty;
        typeCurrentTagetSkill = -1;
        Destroy(ItemSkillUIDrag);
        HidenTitle();
        ItemUIID = -1;
        PlantUiID = -1;
    }
    /// <summary>
    /// Receives the tag of the row the dragged skill is over; an empty string means no target.
    /// </summary>
    public void SetCurrentTagetSkill(string tag)
    {
        tagCurrentTagetSkill = tag;
    }

    /// <summary>
    /// Rebuilds the item slots from the save: hides all slots, expands each stack into soluong
    /// entries and shows the first three at most. Stacks A with 2 and B with 1 give [A, A, B], so
    /// the three slots show A, A, B priced 2, 2 and 1, each with 7 passed to Setup. ItemSkillDown
    /// indexes this rebuilt list by slot.
    /// </summary>
    private IEnumerator CreateIconItem(float delay)
    {
        foreach (var item in ItemsUI)
        {
            item.SetActive(false);
        }
        listItem.Clear();
        foreach (var item in data.stackItems)
        {
            for (int i = 0; i < item.soluong; i++)
            {
                listItem.Add(item);
            }
        }

        int size = Mathf.Min(listItem.Count, 3);
        for (int i = 0; i < size; i++)
        {

            if (i < size)
            {
                Item item = listItem[i];
                ItemsUI[i].SetActive(true);
                ItemsUI[i].GetComponent<ItemPlantPlay>().price = item.soluong;
                ItemsUI[i].GetComponent<ItemPlantPlay>().Setup(ItemSprite[item.id], 7f);
            }
        }
        yield return new WaitForSeconds(0);
    }
    /// <summary>
    /// Started from StartGame; fills listItem from the stacks, then after one second builds the
    /// slots through CreateIconItem.
    /// </summary>
    private IEnumerator SwampItemIE()
    {
        foreach (var item in data.stackItems)
        {
            for (int i = 0; i < item.soluong; i++)
            {
                listItem.Add(item);
            }
        }
        Utils.Shuffle(listItem);
        yield return new WaitForSeconds(1);
        StartCoroutine(CreateIconItem(2));
    }

    //////khối tạo effect

    public void CreateEffectPosion(GameObject form, GameObject taget)
    {
        // Starts the delayed poison effect for a bullet hitting taget.
        StartCoroutine(CreateEffectPosionIE(form, taget));
    }
    /// <summary>
    /// Reads the bullet's damage before waiting, so the bullet may be gone during the 0.3 s wait.
    /// Afterwards, if the target still exists, the poison effect spawns 0.1 left of and 0.6 above
    /// it with the target's tag and the bullet's full damage.
    /// </summary>
    private IEnumerator CreateEffectPosionIE(GameObject bullet, GameObject taget)
    {
        float damage = bullet.GetComponent<BulletBase>().damage;
        if (effectTakenDamage != null)
        {
            yield return new WaitForSeconds(0.3f);
            if (taget != null)
            {
                GameObject eff = Instantiate(effectPosion);
                eff.transform.position = new Vector3(taget.transform.position.x - 0.1f, taget.transform.position.y + 0.6f, 0);
                eff.tag = taget.tag;
                eff.GetComponent<EffectTakeDame>().damage = damage;
                eff.SetActive(true);
            }
        }

    }

    public void CreateEffectDamage(GameObject form, GameObject taget)
    {
        // Starts the delayed damage effect for a bullet hitting taget.
        StartCoroutine(CreateEffectThunder(form, taget));
    }
    /// <summary>
    /// Same pattern after 0.6 s, placed on the target itself with half the bullet's damage, so a
    /// 40-damage bullet gives 20.
    /// </summary>
    private IEnumerator CreateEffectThunder(GameObject bullet, GameObject taget)
    {
        float damage = bullet.GetComponent<BulletBase>().damage;
        if (effectTakenDamage != null)
        {
            yield return new WaitForSeconds(0.6f);
            if (taget != null)
            {
                GameObject eff = Instantiate(effectTakenDamage);
                eff.transform.position = new Vector3(taget.transform.position.x, taget.transform.position.y, 0);
                eff.tag = taget.tag;
                eff.GetComponent<EffectTakeDame>().damage =damage*0.5f;
                eff.SetActive(true);
            }
        }

    }

    public void CreateEffectFire(GameObject form)
    {
        // Starts the fire burst that consumes the given plant.
        StartCoroutine(CreateEffectFireIE(form));
    }
    /// <summary>
    /// Reads damage and tile before anything else, hides the plant, and after 0.1 s spawns the fire
    /// effect at the plant's position with its damage and row tag. removePlant then frees the tile
    /// and destroys the plant; the hidden plant's transform is still readable for the position.
    /// </summary>
    private IEnumerator CreateEffectFireIE(GameObject plants)
    {
        float damage = plants.GetComponent<PlantBase>().damage;
        int odatId = plants.GetComponent<PlantBase>().odatId;
        if (effectFire != null)
        {
            if (plants != null)
            {
                plants.SetActive(false);
                yield return new WaitForSeconds(0.1f);
                GameObject eff = Instantiate(effectFire);
                eff.transform.position = new Vector3(plants.transform.position.x, plants.transform.position.y, 0);
                eff.tag = plants.tag;
                eff.GetComponent<EffectTakeDame>().damage = damage;
                eff.SetActive(true);
                // remove plant
                removePlant(odatId, plants);
            }
        }
    }

    /// <summary>
    /// Returns the first zombie in spawn order whose x exceeds the given zombie's by more than 0.1,
    /// in any row, so it need not be the nearest; null when none qualifies.
    /// </summary>
    public GameObject findNextTarget(GameObject zombieNow)
    {
        foreach (var item in ZombieList)
        {
            if(item.transform.position.x > zombieNow.transform.position.x+0.1f)
            {
                return item;
            }
        }
        return null;
    }
    /// <summary>
    /// Returns a tile by index; pos must lie within ListOdat.
    /// </summary>
    public GameObject getListOdat(int pos)
    {
        return ListOdat[pos];
    }

    /// <summary>
    /// Starts a staggered "StartEffect" message to the live zombies.
    /// </summary>
    public void getListZombieBuff()
    {
        StartCoroutine(sendUpdate());
    }
    /// <summary>
    /// Waits 1 s, then messages zombies one at a time 0.1 s apart. The index is checked against the
    /// count on each step because kills during the waits shrink the list.
    /// </summary>
    private IEnumerator sendUpdate()
    {
        yield return new WaitForSeconds(1f);
        for(int i=0;i<ZombieList.Count;i++)
        {
            yield return new WaitForSeconds(0.1f);
            if(i < ZombieList.Count && ZombieList[i].gameObject != null)
            {
                ZombieList[i].gameObject.SendMessage("StartEffect");
            }
        }
    }

    /// <summary>
    /// Opens the reward dialog through its Animator.
    /// </summary>
    public void ShowRewardDialog()
    {
        Debug.Log("dfsfds");
        RewardDialog.GetComponent<Animator>().SetBool("show", true);
    }
    /// <summary>
    /// Hides the dialog and starts the delayed video check.
    /// </summary>
    public void RewardDialogOk()
    {
        RewardDialog.GetComponent<Animator>().SetBool("show", false);
        StartCoroutine(RewardDialogOkIE());

    }
    /// <summary>
    /// Waits in real time so it still runs while the win panel holds timeScale at 0. After 0.9 s it
    /// plays the reward video if loaded, otherwise shows the not-loaded dialog.
    /// </summary>
    private IEnumerator RewardDialogOkIE()
    {
        yield return new WaitForSecondsRealtime(0.9f);
        if (RewardVideoAd.instance.rewardBasedVideoAd.IsLoaded())
        {
            RewardVideoAd.instance.ShowVideo(1);
        }
        else
        {
            ShowRewarDialogDontLoad();
        }
    }
    /// <summary>
    /// Closes the reward dialog without a reward.
    /// </summary>
    public void RewrdDialogCancel()
    {
        RewardDialog.GetComponent<Animator>().SetBool("show", false);
    }
    /// <summary>
    /// Reward granted: adds the diamonds, banks them and shows the confirmation dialog.
    /// </summary>
    public void IncreateRuby()
    {
        updateWin();
        RewardHasRuby_Show();
    }
    /// <summary>
    /// Adds 25 to diamon, refreshes the win panel and banks through addItemToStore, so only the new
    /// 25 reaches kimCuong. From diamon 0 with 0 saved, kimCuong rises by 25.
    /// </summary>
    private void updateWin()
    {
        diamon += 25;
        txtDiamon.text = "x" + diamon;
        addItemToStore();
    }
    /// <summary>
    /// Shows the dialog used when no reward video is loaded.
    /// </summary>
    public void ShowRewarDialogDontLoad()
    {
        RewarDialogDontLoad.GetComponent<Animator>().SetBool("show", true);
    }
    /// <summary>
    /// Closes the not-loaded dialog.
    /// </summary>
    public void RewarDialogDontLoad_OK()
    {
        RewarDialogDontLoad.GetComponent<Animator>().SetBool("show", false);
    }

    /// <summary>
    /// Shows the confirmation after the diamonds were added.
    /// </summary>
    public void RewardHasRuby_Show()
    {
        RewardHasRuby.GetComponent<Animator>().SetBool("show", true);
    }
    /// <summary>
    /// Closes the diamond confirmation dialog.
    /// </summary>
    public void RewardHasRuby_OK()
    {
        RewardHasRuby.GetComponent<Animator>().SetBool("show", false);
    }
}
