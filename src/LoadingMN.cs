/*
 * Runs the startup loading screen: it picks Vietnamese or default artwork, then on a tap fills a
 * progress bar and opens the "Menu" scene. TapClick starts the LoadingUI coroutine, which first
 * seeds saved player data with DefaultData if none exists. It then reads that JSON back into the
 * shared data field, and ChangerLangue rewrites plant and item text in it for the system language.
 * ChangerLangue also stores dozens of localized UI strings as PlayerPrefs keys, then saves the
 * data back. The device language is checked twice, in Start for the artwork and in ChangerLangue
 * for the text, and both times only Vietnamese differs from the default branch.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Text;
using UnityEngine.SceneManagement;

/// <summary>
/// Expects its GameObject and Image references to be assigned in the Inspector through the
/// serialized fields; Start and LoadingUI call SetActive on them without null checks.
/// </summary>
public class LoadingMN : MonoBehaviour {
    /// <summary>
    /// Holds the player data parsed from PlayerPrefs in LoadingUI; ChangerLangue reads and edits
    /// this instance and writes it back, so it must be filled before ChangerLangue runs.
    /// </summary>
    private PlayerData data;
    [SerializeField]
    private GameObject logo_tv;
    [SerializeField]
    private GameObject logo;
    [SerializeField]
    private GameObject group_tap;
    [SerializeField]
    private GameObject tap_tv;
    [SerializeField]
    private GameObject tap;
    [SerializeField]
    private GameObject Probar;
    [SerializeField]
    private Image Probar_process;
    /// <summary>
    /// Progress value from 0 upward, raised by 0.1 per step in LoadingUI and copied straight into
    /// the fill amount, so after ten steps it reaches 1.0, a full bar.
    /// </summary>
    private float time;
    private float LoadingTime = 5;
    // Use this for initialization
    void Start () {
        // Requests a 960 by 540 fullscreen resolution before any artwork is chosen.
        Screen.SetResolution(960, 540, true);
        SystemLanguage lang = Application.systemLanguage;
        // Only SystemLanguage.Vietnamese gets its own branch; every other language, English
        // included, falls into default and shows the logo and tap objects.
        switch (lang)
        {
            default:
                logo_tv.SetActive(false);
                logo.SetActive(true);
                tap_tv.SetActive(false);
                tap.SetActive(true);
                break;
            case SystemLanguage.Vietnamese:
                logo_tv.SetActive(true);
                logo.SetActive(false);
                tap_tv.SetActive(true);
                tap.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// tai tien trinh
    /// </summary>
    private IEnumerator LoadingUI()
    {
        // Swapping the tap group for the progress bar happens first, before any data work, so the
        // screen changes on the same frame the coroutine starts.
        group_tap.SetActive(false);
        Probar.SetActive(true);
        // Must run before the read below: on a first launch it writes PREF_DATA, so the following
        // GetString finds saved JSON instead of a missing key.
        DefaultData();
        // tai du lieu
        string dataStr = PlayerPrefs.GetString(Utils.PREF_DATA);
        // This fills the field, not DefaultData's local copy, so ChangerLangue, called next, works
        // on what was actually saved, whether fresh defaults or an earlier session's data.
        data = JsonUtility.FromJson<PlayerData>(dataStr);
        // thay doi ngon ngu
        ChangerLangue();
        // Ten iterations of a half-second wait give about five seconds of loading; each pass adds
        // 0.1, so the fill goes 0.1, 0.2 … 1.0 (with float rounding) before the scene switch.
        for(int i = 1; i<=10; i++)
        {
            yield return new WaitForSeconds(0.5f);
            time += 0.1f;
            Probar_process.fillAmount = time;
        }
        // chuyen qua menu
        SceneManager.LoadScene("Menu");
        // LoadScene does not stop this coroutine at once, so the ad call below still runs after
        // the Menu load is requested; any exception thrown by the ad call is caught and discarded
        // here, so it cannot escape the coroutine.
        try
        {
            MyAdvertisement.ShowFullNormal();
        }
        catch(System.Exception)
        {
        }
    }

    /// <summary>
    /// Public entry point for the loading sequence; each call starts a new LoadingUI coroutine, and
    /// the coroutines do not check whether one is already running.
    /// </summary>
    public void TapClick()
    {
        StartCoroutine(LoadingUI());
    }
    /// <summary>
    /// doi ngon ngu
    /// </summary>
    private void ChangerLangue()
    {
        // Same language test as Start, so the localized text written here matches the artwork
        // Start showed.
        SystemLanguage lang = Application.systemLanguage;
        switch (lang)
        {
            // English text for every language except Vietnamese; each key written here is also
            // written in the Vietnamese branch with the same spelling, and a key added to only one
            // branch would keep whatever value an earlier run stored.
            default:
                // Each UI string is stored as its own PlayerPrefs entry under a fixed key; the key
                // names, including "Sold out" with its space and the "refesh" spellings, are what
                // any reader must look up.
                PlayerPrefs.SetString("noplant_title", "Alert");
                PlayerPrefs.SetString("noplant_message", "You need to pick up the 5 coin of the match. Want to pick more allies?");
                PlayerPrefs.SetString("noplant_yes", "Yes");
                PlayerPrefs.SetString("noplant_no", "No");

                PlayerPrefs.SetString("reward_title", "Reward");
                PlayerPrefs.SetString("reward_content", "Do you want to watch the video and get 50 diamonds from us!");
                PlayerPrefs.SetString("reward_content_yes", "Yes");
                PlayerPrefs.SetString("reward_content_no", "No");

                PlayerPrefs.SetString("finish_text", "Goodbye");

                PlayerPrefs.SetString("menu_exit_title", "Exit game");
                PlayerPrefs.SetString("menu_exit_content", "Do you want to exit the game?");
                PlayerPrefs.SetString("menu_exit_yes", "Yes");
                PlayerPrefs.SetString("menu_exit_no", "No");

                PlayerPrefs.SetString("game_quit_title", "Quit game");
                PlayerPrefs.SetString("game_quit_text", "Escaping the game means you do not pass this game!");

                PlayerPrefs.SetString("game_go_title", "You Lose");
                PlayerPrefs.SetString("game_go_text", "You did not pass the level !");

                PlayerPrefs.SetString("game_win_title", "You Win");
                PlayerPrefs.SetString("game_win_text", "You won the level !");

                PlayerPrefs.SetString("game_item", "Items:");
                PlayerPrefs.SetString("game_update", "Upgrade:");

                PlayerPrefs.SetString("game_button_menu", "Main Menu");
                PlayerPrefs.SetString("game_button_replay", "Replay");
                PlayerPrefs.SetString("game_button_continue", "Continue");
                PlayerPrefs.SetString("game_button_next", "Next");
                PlayerPrefs.SetString("game_level" ,"Level ");
                PlayerPrefs.SetString("game_go", "Go");
                PlayerPrefs.SetString("menu_start", "Start");
                PlayerPrefs.SetString("menu_help_title", "Help");
                PlayerPrefs.SetString("menu_help_close", "Close");
                // These copy stackItems info before the stack items are rewritten a few lines
                // below, so at this point they hold the text loaded from storage; the second
                // switch after the save writes them again with the new text.
                PlayerPrefs.SetString("menu_help_item_1", data.stackItems[0].info);
                PlayerPrefs.SetString("menu_help_item_2", data.stackItems[1].info);
                PlayerPrefs.SetString("menu_help_item_3", data.stackItems[2].info);
                PlayerPrefs.SetString("menu_help_item_4", data.stackItems[3].info);
                PlayerPrefs.SetString("menu_help_item_5", data.stackItems[4].info);

                PlayerPrefs.SetString("menu_card_plant", "Plants");
                PlayerPrefs.SetString("menu_card_item", "Items");
                PlayerPrefs.SetString("menu_card_shop", "Shop");
                PlayerPrefs.SetString("menu_setting", "Settings");
                PlayerPrefs.SetString("menu_share", "Share");
                PlayerPrefs.SetString("menu_video", "Video");
                PlayerPrefs.SetString("menu_help", "Help");
                PlayerPrefs.SetString("menu_card", "Card");
                PlayerPrefs.SetString("menu_top", "TOP");

                PlayerPrefs.SetString("menu_setting_title", "Settings");
                PlayerPrefs.SetString("menu_setting_music", "Music");
                PlayerPrefs.SetString("menu_setting_sound", "Sound");
                PlayerPrefs.SetString("menu_setting_ok", "Save");
                PlayerPrefs.SetString("menu_setting_on", "On");
                PlayerPrefs.SetString("menu_setting_off", "Off");

                PlayerPrefs.SetString("menu_item_title", "Items");
                PlayerPrefs.SetString("menu_item_add", "Add");
                PlayerPrefs.SetString("menu_item_remove", "Remove");
                PlayerPrefs.SetString("menu_item_use", "Use: ");

                PlayerPrefs.SetString("menu_plant_title", "Plants");
                PlayerPrefs.SetString("menu_plant_level", "LV");
                PlayerPrefs.SetString("menu_plant_attack", "Attack:");
                PlayerPrefs.SetString("menu_plant_attack0", "Heal:");
                PlayerPrefs.SetString("menu_plant_hp", "Hp:");

                PlayerPrefs.SetString("info_main_title","Plants");
                PlayerPrefs.SetString("info_addpoint_title", "Add Rune");
                PlayerPrefs.SetString("info_addrune_title", "Add Point");
                PlayerPrefs.SetString("info_addrune_now", "Now");
                PlayerPrefs.SetString("info_addrune_next", "Next");
                PlayerPrefs.SetString("info_addrune_add", "Add");
                PlayerPrefs.SetString("info_addrune_cancel", "Close");
                PlayerPrefs.SetString("info_addrune_attack", "Attack: ");
                PlayerPrefs.SetString("info_addrune_hp", "Hp: ");
                PlayerPrefs.SetString("menu_shop_title", "Shop");
                PlayerPrefs.SetString("menu_shop_buy", "Buy");
                PlayerPrefs.SetString("menu_shop_count", "Items Shop: ");
                PlayerPrefs.SetString("menu_shop_refesh_time", "Refesh:");
                // Renames plants in the loaded data by list position: index 0 through 15 must
                // exist, which DefaultData guarantees by adding exactly sixteen plants with ids 0
                // to 15 in order.
                data.cay[0].name = "Broccoli";
                data.cay[1].name = "Kohlrabi";
                data.cay[2].name = "Cactus";
                data.cay[3].name = "Red Blood";
                data.cay[4].name = "Chry Laze";
                data.cay[5].name = "Pink rose";
                data.cay[6].name = "Ice Freeze";
                data.cay[7].name = "Super Purple";
                data.cay[8].name = "Sea urchin";
                data.cay[9].name = "Pumpkin top";
                data.cay[10].name = "Chili peppers";
                data.cay[11].name = "Tato Cannon";
                data.cay[12].name = "Carrot Cannon";
                data.cay[13].name = "H-Pumpkin";
                data.cay[14].name = "F-Chili";
                data.cay[15].name = "B-Chili";

                // Description text for the same sixteen plants, again by index, so the order must
                // match the names above.
                data.cay[0].content = "Heal allies for 10% HP.";
                data.cay[1].content = "Attack single target with magic ball\n.";
                data.cay[2].content = "Thick armor of blood buffalo, specialized for defense.";
                data.cay[3].content = "life steal 50% of damage deal.";
                data.cay[4].content = "attack all enemies in line with laze beam.";
                data.cay[5].content = "Taunt a single enemy for 3 seconds.";
                data.cay[6].content = "Attack a single enemy with ice dart and slow them down.";
                data.cay[7].content = "Attack maximum 5 enemies in a row .";
                data.cay[8].content = "Attack and create poisonous gases - causing many poison effects.";
                data.cay[9].content = "Attacks one target, triggering dynamite and creating multiple targets.";
                data.cay[10].content = "The timer explodes, dealing massive damage to multiple targets.";
                data.cay[11].content = "Attack with fire ball, apply burning effect.";
                data.cay[12].content = "Attack with rocket, explose upon impact.";
                data.cay[13].content = "Attack with light rays, separate when cham targets.";
                data.cay[14].content = "Spit fire, attack multiple targets in range.";
                data.cay[15].content = "Attack with light rays, teleport out behind the enemy.";

                // Five store item names and infos by index 0 to 4, matching the five entries
                // DefaultData adds to storeItems.
                data.storeItems[0].name = "Shield";
                data.storeItems[1].name = "Sword";
                data.storeItems[2].name = "Potions";
                data.storeItems[3].name = "Freeze";
                data.storeItems[4].name = "Horn";

                data.storeItems[0].info = "Reduce 20% damage taken.";
                data.storeItems[1].info = "Increase 20% attack against enemies.";
                data.storeItems[2].info = "Heal 20% HP.";
                data.storeItems[3].info = "Freeze enemies for 3 seconds.";
                data.storeItems[4].info = "Reduce 15% damage taken, increase 15% bonus attack damage.";

                // The stack list gets the same five names and infos as the store list; both lists
                // are kept in the same order, so index 2 is the potion in each.
                data.stackItems[0].name = "Shield";
                data.stackItems[1].name = "Sword";
                data.stackItems[2].name = "Potions";
                data.stackItems[3].name = "Freeze";
                data.stackItems[4].name = "Horn";
                data.stackItems[0].info = "Reduce 20% damage taken.";
                data.stackItems[1].info = "Increase 20% attack against enemies.";
                data.stackItems[2].info = "Heal 20% HP.";
                data.stackItems[3].info = "Freeze enemies for 3 seconds.";
                data.stackItems[4].info = "Reduce 15% damage taken, increase 15% bonus attack damage.";

                // Text for the store refresh dialog, the sold-out label and the reward video
                // results.
                PlayerPrefs.SetString("button_refesh", "Refesh");
                PlayerPrefs.SetString("Dialog_Refesh_Message", "Do you want to use 3 diamonds to refresh the store?");
                PlayerPrefs.SetString("Sold out", "Sold out");
                PlayerPrefs.SetString("RewardNotLoad_Text", "Please try again later, good luck!");
                PlayerPrefs.SetString("RewardNotLoad_Ok", "OK");
                PlayerPrefs.SetString("Video_button", "Reward");
                PlayerPrefs.SetString("RewardHasRuby_Text", "Congratulations on receiving 50 diamonds.");
                break;
            // Vietnamese branch: writes the same keys and the same data indices as the default
            // branch, in the same order, with Vietnamese text.
            case SystemLanguage.Vietnamese:
                PlayerPrefs.SetString("noplant_title", "Thông báo");
                PlayerPrefs.SetString("noplant_message", "Bạn cần chọn đủ đồng 5 minh xuất trận.Bạn muốn chọn thêm đồng minh ?");
                PlayerPrefs.SetString("noplant_yes", "Có");
                PlayerPrefs.SetString("noplant_no", "Không");

                PlayerPrefs.SetString("reward_title", "Phần thưởng");
                PlayerPrefs.SetString("reward_content", "Bạn có muốn xem Video và nhận phần thưởng 50 Kim cương từ chúng tôi!");
                PlayerPrefs.SetString("reward_content_yes", "Có");
                PlayerPrefs.SetString("reward_content_no", "Không");

                PlayerPrefs.SetString("finish_text", "Tạm biệt");

                PlayerPrefs.SetString("menu_exit_title", "Thoát Game");
                PlayerPrefs.SetString("menu_exit_content", "Bạn muốn thoát khỏi trò chơi?");
                PlayerPrefs.SetString("menu_exit_yes", "Có");
                PlayerPrefs.SetString("menu_exit_no", "Không");

                PlayerPrefs.SetString("game_quit_title", "Thoát game");
                PlayerPrefs.SetString("game_quit_text", "Thoát trò chơi đồng nghĩa bạn không vượt qua màn chơi này!");

                PlayerPrefs.SetString("game_go_title", "Thất bại");
                PlayerPrefs.SetString("game_go_text", "Bạn đã không vượt qua màn chơi!");

                PlayerPrefs.SetString("game_win_title", "Chiến thắng");
                PlayerPrefs.SetString("game_win_text", "Bạn đã chiến thắng màn chơi!");

                PlayerPrefs.SetString("game_item", "Vật phẩm:");
                PlayerPrefs.SetString("game_update", "Nâng cấp:");

                PlayerPrefs.SetString("game_button_menu", "Màn chính");
                PlayerPrefs.SetString("game_button_replay", "Chơi lại");
                PlayerPrefs.SetString("game_button_continue", "Chơi tiếp");
                PlayerPrefs.SetString("game_button_next", "Màn sau");
                PlayerPrefs.SetString("game_level" ,"Màn ");
                PlayerPrefs.SetString("game_go", "Bắt đầu");
                PlayerPrefs.SetString("menu_start", "BĂT ĐẦU");
                PlayerPrefs.SetString("menu_help_title", "Trợ giúp");
                PlayerPrefs.SetString("menu_help_close", "Đóng");
                // As in the default branch, these read stackItems before the Vietnamese names and
                // infos below are applied, so the later switch supplies the updated text.
                PlayerPrefs.SetString("menu_help_item_1", data.stackItems[0].info);
                PlayerPrefs.SetString("menu_help_item_2", data.stackItems[1].info);
                PlayerPrefs.SetString("menu_help_item_3", data.stackItems[2].info);
                PlayerPrefs.SetString("menu_help_item_4", data.stackItems[3].info);
                PlayerPrefs.SetString("menu_help_item_5", data.stackItems[4].info);

                PlayerPrefs.SetString("menu_card_plant", "Đồng Minh");
                PlayerPrefs.SetString("menu_card_item", "Vật phẩm");
                PlayerPrefs.SetString("menu_card_shop", "Cửa hàng");
                PlayerPrefs.SetString("menu_setting", "Cài đặt");
                PlayerPrefs.SetString("menu_share", "Chia sẻ");
                PlayerPrefs.SetString("menu_video", "Video");
                PlayerPrefs.SetString("menu_help", "Trợ giúp");
                PlayerPrefs.SetString("menu_card", "Thẻ");
                PlayerPrefs.SetString("menu_top", "Điểm cao");

                PlayerPrefs.SetString("menu_setting_title", "Cài đặt");
                PlayerPrefs.SetString("menu_setting_music", "Nhạc nền");
                PlayerPrefs.SetString("menu_setting_sound", "Âm thanh");
                PlayerPrefs.SetString("menu_setting_ok", "Lưu lại");
                PlayerPrefs.SetString("menu_setting_on", "Mở");
                PlayerPrefs.SetString("menu_setting_off", "Tắt");

                PlayerPrefs.SetString("menu_item_title", "Vật phẩm");
                PlayerPrefs.SetString("menu_item_add", "Thêm");
                PlayerPrefs.SetString("menu_item_remove", "Bỏ");
                PlayerPrefs.SetString("menu_item_use", "Sử dụng:");

                PlayerPrefs.SetString("menu_plant_title", "Đồng minh");
                PlayerPrefs.SetString("menu_plant_level", "Cấp");
                PlayerPrefs.SetString("menu_plant_attack", "Tấn công:");
                PlayerPrefs.SetString("menu_plant_attack0", "Hồi máu:");
                PlayerPrefs.SetString("menu_plant_hp", "Sinh lực:");

                PlayerPrefs.SetString("info_main_title", "Đồng minh");
                PlayerPrefs.SetString("info_addpoint_title", "Ép đá");
                PlayerPrefs.SetString("info_addrune_title", "Cộng điểm");
                PlayerPrefs.SetString("info_addrune_now", "Hiện tại");
                PlayerPrefs.SetString("info_addrune_next", "Tiếp theo");
                PlayerPrefs.SetString("info_addrune_add", "Thêm");
                PlayerPrefs.SetString("info_addrune_cancel", "Đóng");
                PlayerPrefs.SetString("info_addrune_attack", "Tấn công: ");
                PlayerPrefs.SetString("info_addrune_hp", "Sinh Lực: ");
                PlayerPrefs.SetString("menu_shop_title", "Cửa hàng");
                PlayerPrefs.SetString("menu_shop_buy", "Mua");
                PlayerPrefs.SetString("menu_shop_count", "Vật phẩm của hàng:");
                PlayerPrefs.SetString("menu_shop_refesh_time", "Làm mới:");

                // Vietnamese plant names overwrite whatever names were saved, so switching the
                // device language changes the stored names on the next load.
                data.cay[0].name = "Bông cải";
                data.cay[1].name = "Su hào";
                data.cay[2].name = "Xương rồng";
                data.cay[3].name = "Hồng Hấp Huyết";
                data.cay[4].name = "Cúc Laze";
                data.cay[5].name = "Hồng Hồng";
                data.cay[6].name = "Băng đá";
                data.cay[7].name = "Siêu tím";
                data.cay[8].name = "Cầu gai";
                data.cay[9].name = "Đầu bí ngô";
                data.cay[10].name = "Ớt quỷ";
                data.cay[11].name = "Pháo Khoai";
                data.cay[12].name = "Pháo Cà rốt";
                data.cay[13].name = "Ma Bí ngô";
                data.cay[14].name = "Ớt lửa";
                data.cay[15].name = "Ớt Chuông";

                // Vietnamese descriptions for the sixteen plants, by the same indices as the
                // names.
                data.cay[0].content = "Hồi phục sinh lực tối đa (hồi 10%) tất cả. Tạo hạt giống lượng.";
                data.cay[1].content = "Tấn công thường 1 mục tiêu với cầu năng lương.";
                data.cay[2].content = "Máu trâu giáp dày, chuyên phòng thủ.";
                data.cay[3].content = "Tấn công có thể hút máu cho mình (  50% tấn công).";
                data.cay[4].content = "Tấn công nhiều mục tiêu 1 hang bằng đạn laze( 3 mục tiêu ).";
                data.cay[5].content = "Tấn công mê hoặc 1 mục tiêu 3s.";
                data.cay[6].content = "Tấn công bằng Phi tiêu băng, làm chậm kẻ địch 3s.";
                data.cay[7].content = "Tấn công nhiều mục tiêu liên tiếp - 5 mục tiêu.";
                data.cay[8].content = "Tấn công và tạo đám khí độc - gây hiệu ứng độc nhiều mục tiêu.";
                data.cay[9].content = "Tấn công 1 mục tiêu, gây bật động và tạo tia sét nhiều mục tiêu.";
                data.cay[10].content = "Hẹn giờ phát nổ , gây sát thương lớn lên nhiều mục tiêu.";
                data.cay[11].content = "Tấn công bằng cầu lửa, sát thương thiêu đốt.";
                data.cay[12].content = "Tấn công bằng tên lửa, phát nổ khi chạm mục tiêu.";
                data.cay[13].content = "Tấn công bằng tia sáng, phân tách khi cham muc tiêu.";
                data.cay[14].content = "Phun lửa, tấn công nhiều mục tiêu trong phạm vi.";
                data.cay[15].content = "Tấn công bằng tia sáng, dịch chuyển ra đằng sau kẻ thù.";

                // Vietnamese store item text; these lines overwrite the DefaultData text, which
                // lacks the trailing periods used here.
                data.storeItems[0].name = "Khiên Chắn";
                data.storeItems[1].name = "Kiếm Lớn";
                data.storeItems[2].name = "Bình máu";
                data.storeItems[3].name = "Băng giá";
                data.storeItems[4].name = "Tù và";

                data.storeItems[0].info = "Giảm 20% sát thương đồng minh.";
                data.storeItems[1].info = "Tăng 20% sát thương lên kẻ thù.";
                data.storeItems[2].info = "Hồi 20% máu cho đồng minh.";
                data.storeItems[3].info = "Đóng băng trong 3s.";
                data.storeItems[4].info = "Giảm 15% sát thương đồng minh,Tăng 15% sát thương lên kẻ thù.";

                // Stack items get the same Vietnamese text as the store items, index for index.
                data.stackItems[0].name = "Khiên Chắn";
                data.stackItems[1].name = "Kiếm Lớn";
                data.stackItems[2].name = "Bình máu";
                data.stackItems[3].name = "Băng giá";
                data.stackItems[4].name = "Tù và";
                data.stackItems[0].info = "Giảm 20% sát thương đồng minh.";
                data.stackItems[1].info = "Tăng 20% sát thương lên kẻ thù.";
                data.stackItems[2].info = "Hồi 20% máu cho đồng minh.";
                data.stackItems[3].info = "Đóng băng trong 3s.";
                data.stackItems[4].info = "Giảm 15% sát thương đồng minh,Tăng 15% sát thương lên kẻ thù.";
                PlayerPrefs.SetString("button_refesh", "Làm mới");
                PlayerPrefs.SetString("Dialog_Refesh_Message", "Bạn muốn dùng 3 kim cương để làm mới cửa hàng ?");
                PlayerPrefs.SetString("Sold out", "Đã hết");
                PlayerPrefs.SetString("RewardNotLoad_Text", "Mời bạn thử lại lần khác, chúc bạn may mắn!");
                PlayerPrefs.SetString("RewardNotLoad_Ok", "Đóng");
                PlayerPrefs.SetString("Video_button", "Quà");
                PlayerPrefs.SetString("RewardHasRuby_Text", "Chúc mừng bạn nhận được 50 kim cương.");
                break;
        }
        // Serializes the edited data back to PREF_DATA, so the names and descriptions chosen for
        // the current language persist for later reads of this key.
        PlayerPrefs.SetString(Utils.PREF_DATA, JsonUtility.ToJson(data));
        // Runs after both lists were rewritten, so the five help entries now take the current
        // language's stack item info; both branches do the same thing because the text already
        // lives in data.
        switch (lang)
        {
            default:
                PlayerPrefs.SetString("menu_help_item_1", data.stackItems[0].info);
                PlayerPrefs.SetString("menu_help_item_2", data.stackItems[1].info);
                PlayerPrefs.SetString("menu_help_item_3", data.stackItems[2].info);
                PlayerPrefs.SetString("menu_help_item_4", data.stackItems[3].info);
                PlayerPrefs.SetString("menu_help_item_5", data.stackItems[4].info);
                break;
            case SystemLanguage.Vietnamese:
                PlayerPrefs.SetString("menu_help_item_1", data.stackItems[0].info);
                PlayerPrefs.SetString("menu_help_item_2", data.stackItems[1].info);
                PlayerPrefs.SetString("menu_help_item_3", data.stackItems[2].info);
                PlayerPrefs.SetString("menu_help_item_4", data.stackItems[3].info);
                PlayerPrefs.SetString("menu_help_item_5", data.stackItems[4].info);
                break;
        }
        // Writes the same JSON again; the switch above only changed PlayerPrefs help keys, not
        // data.
        PlayerPrefs.SetString(Utils.PREF_DATA, JsonUtility.ToJson(data));
    }
    /// <summary>
    /// tao du lieu mac dinh cho nguoi choi neu chua co 
    /// </summary>
    private void DefaultData()
    {
        // Seeding happens only when PREF_DATA is absent, normally on the first launch, so existing
        // progress is never replaced here.
        if (!PlayerPrefs.HasKey(Utils.PREF_DATA))
        {
            // This local variable hides the data field; the defaults reach the field only through
            // the save below and the read in LoadingUI.
            PlayerData data = new PlayerData();
            // The first argument of each plant is its id, 0 through 15, equal to its position in
            // the list, which ChangerLangue relies on when it indexes data.cay. The Vietnamese
            // names and texts here are replaced by ChangerLangue on every load.
            data.cay.Add(new PlantData(0, "Bông cải", 0, 0, 10, 120, 0, 0, 0, 0, 0, "Hồi phục sinh lực tối đa (hồi 10%) tất cả. Tạo hạt giống lượng.", 3, 8, 5));
            data.cay.Add(new PlantData(1, "Su hào", 0, 0, 25, 130, 0, 0, 0, 0, 0, "Tấn công thường 1 mục tiêu với cầu năng lương.", 4, 3, 6));
            data.cay.Add(new PlantData(2, "Xương rồng", 0, 0, 0, 350, 0, 0, 0, 0, 0, "Máu trâu giáp dày, chuyên phòng thủ.", 5, 3, 7));
            data.cay.Add(new PlantData(3, "Hồng Hấp Huyết", 0, 0, 30, 150, 0, 0, 0, 0, 0, "Tấn công có thể hút máu cho mình (  50% tấn công).", 3, 3.4f, 7));
            data.cay.Add(new PlantData(4, "Cúc Laze", 0, 0, 32, 180, 0, 0, 0, 0, 0, "Tấn công nhiều mục tiêu 1 hang bằng đạn laze( 3 mục tiêu ).", 6, 3.2f, 8));
            data.cay.Add(new PlantData(5, "Hồng Hồng", 0, 0, 25, 210, 0, 0, 0, 0, 0, "Tấn công mê hoặc 1 mục tiêu 3s.", 5, 4, 9));
            data.cay.Add(new PlantData(6, "Băng đá", 0, 0, 27, 200, 0, 0, 0, 0, 0, "Tấn công bằng Phi tiêu băng, làm chậm kẻ địch 3s.", 4, 2.8f, 12));
            data.cay.Add(new PlantData(7, "Siêu tím", 0, 0, 30, 190, 0, 0, 0, 0, 0, "Tấn công nhiều mục tiêu liên tiếp - 5 mục tiêu.", 4, 3.6f, 9));
            data.cay.Add(new PlantData(8, "Cầu gai", 0, 0, 28, 230, 0, 0, 0, 0, 0, "Tấn công và tạo đám khí độc - gây hiệu ứng độc nhiều mục tiêu.", 4, 3.5f, 9 ));
            data.cay.Add(new PlantData(9, "Đầu bí ngô", 0, 0, 30, 250, 0, 0, 0, 0, 0, "Tấn công 1 mục tiêu, gây bật động và tạo tia sét nhiều mục tiêu.", 4, 3, 9));
            data.cay.Add(new PlantData(10, "Ớt quỷ", 0, 0, 250, 220, 0, 0, 0, 0, 0, "Hẹn giờ phát nổ , gây sát thương lớn lên nhiều mục tiêu.", 4, 2, 9));

            data.cay.Add(new PlantData(11, "Pháo Khoai", 0, 0, 70, 260, 0, 0, 0, 0, 0, "Tấn công bằng cầu lửa, sát thương thiêu đốt.", 4.2f, 2.11f, 12));
            data.cay.Add(new PlantData(12, "Pháo Cà rốt", 0, 0, 80, 300, 0, 0, 0, 0, 0, "Tấn công bằng tên lửa, phát nổ khi chạm mục tiêu.", 4.3f, 2.16f, 11));
            data.cay.Add(new PlantData(13, "Ma bí ngô", 0, 0, 50, 320, 0, 0, 0, 0, 0, "Tấn công bằng tia sáng, phân tách khi cham muc tiêu.", 4.15f, 2.12f, 12));
            data.cay.Add(new PlantData(14, "Ơt lửa", 0, 0, 60, 330, 0, 0, 0, 0, 0, "Phun lửa, tấn công nhiều mục tiêu trong phạm vi.", 4.12f, 2.3f, 10));
            data.cay.Add(new PlantData(15, "Ơt chuông", 0, 0, 85, 340, 0, 0, 0, 0, 0, "Tấn công bằng tia sáng, dịch chuyển ra đằng sau kẻ thù.", 4.21f, 2.2f, 13));
            // Five store items with ids 0 to 4; Horn alone gets 0 instead of 1 as its fourth
            // argument, and the last argument differs per item.
            data.storeItems.Add(new Item(0, "Khiên Chắn", "Giảm 20% sát thương đồng minh", 1, 5));
            data.storeItems.Add(new Item(1, "Kiếm Lớn", "Tăng 20% sát thương lên đôi phương", 1, 5));
            data.storeItems.Add(new Item(2, "Bình máu", "Hồi 20% máu cho đồng minh", 1, 8));
            data.storeItems.Add(new Item(3, "Băng giá", "Đóng băng trong 3s", 1, 10));
            data.storeItems.Add(new Item(4, "Tù và", "Giảm 15% sát thương đồng minh,Tăng 15% sát thương lên đôi phương ", 0, 12));
            // The stack list repeats the store items with the same ids and last arguments, but
            // with 0 as the fourth argument for all five.
            data.stackItems.Add(new Item(0, "Khiên Chắn", "Giảm 20% sát thương đồng minh", 0, 5));
            data.stackItems.Add(new Item(1, "Kiếm Lớn", "Tăng 20% sát thương lên đôi phương", 0, 5));
            data.stackItems.Add(new Item(2, "Bình máu", "Hồi 20% máu cho đồng minh", 0, 8));
            data.stackItems.Add(new Item(3, "Băng giá", "Đóng băng trong 3s", 0, 10));
            data.stackItems.Add(new Item(4, "Tù và", "Giảm 15% sát thương đồng minh,Tăng 15% sát thương lên đôi phương ", 0, 12));

            // luu data
            PlayerPrefs.SetString(Utils.PREF_DATA, JsonUtility.ToJson(data));
            // Together with the JSON save just before it, these values give a first launch its
            // starting state: PREF_LEVEL_UNLOCK becomes 1 and PREF_NANG_LUONG becomes 10.
            PlayerPrefs.SetInt(Utils.PREF_LEVEL_UNLOCK, 1);
            PlayerPrefs.SetInt(Utils.PREF_NANG_LUONG, 10);
            PlayerPrefs.SetFloat(Utils.PREF_SAVE_TIME, System.DateTime.Now.Millisecond);
            // Starts the shop refresh counter at Utils.TIME_COUNTER_REFESH_SHOP, alongside the
            // save time stored on the line before.
            PlayerPrefs.SetInt(Utils.PREF_SAVE_TIME_COUNTER, Utils.TIME_COUNTER_REFESH_SHOP);
            // mac dinh nhac va am thanh la bat
            PlayerPrefs.SetInt(Utils.KEY_MUSIC, 1);
            PlayerPrefs.SetInt(Utils.KEY_SOUND, 1);
        }
    }
}
