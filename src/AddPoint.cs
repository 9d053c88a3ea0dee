/*
 * Shows a plant's current attack and HP beside the values it would have after one more point of
 * the chosen type, with labels read from PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddPoint : MonoBehaviour
{
    public Text txtNow;
    public Text txtNext;

    // type: 0 tan cong, 1 sinh luc, 2 phong thu, 3 toc do
    public void ShowView(PlayerData data, int plantId, int type)
    {
        PlantData plant = data.cay[plantId];
        // A JSON round trip gives a separate copy, so raising a point on it leaves data.cay
        // untouched.
        PlantData next = JsonUtility.FromJson<PlantData>(JsonUtility.ToJson(plant));
        // Types 2 and 3 raise points that getTanCong and getSinhLuc do not use, so both texts then
        // show the same numbers.
        switch (type)
        {
            case 0:
                next.pointAtk++;
                break;
            case 1:
                next.pointHP++;
                break;
            case 2:
                next.pointDef++;
                break;
            case 3:
                next.pointSpd++;
                break;
        }
        txtNow.text = PlayerPrefs.GetString("info_addrune_attack") + plant.getTanCong() + "\n" + PlayerPrefs.GetString("info_addrune_hp") + plant.getSinhLuc();
        txtNext.text = PlayerPrefs.GetString("info_addrune_attack") + next.getTanCong() + "\n" + PlayerPrefs.GetString("info_addrune_hp") + next.getSinhLuc();
    }
}
