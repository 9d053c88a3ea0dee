/*
 * Shows a plant's attack and HP now and with one more rune, raised on a JSON copy so data.cay
 * stays unchanged. Each rune adds 20% of base: attack 100 at level 0 becomes 120.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddRune : MonoBehaviour
{
    public Text txtNow;
    public Text txtNext;

    public void ShowView(PlayerData data, int plantId)
    {
        PlantData plant = data.cay[plantId];
        PlantData next = JsonUtility.FromJson<PlantData>(JsonUtility.ToJson(plant));
        next.slDa++;
        txtNow.text = PlayerPrefs.GetString("info_addrune_attack") + plant.getTanCong() + "\n" + PlayerPrefs.GetString("info_addrune_hp") + plant.getSinhLuc();
        txtNext.text = PlayerPrefs.GetString("info_addrune_attack") + next.getTanCong() + "\n" + PlayerPrefs.GetString("info_addrune_hp") + next.getSinhLuc();
    }
}
