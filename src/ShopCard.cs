/*
 * One shop slot. InitUI sets id to an index into PlayerData.ItemShops, and buying forwards that id
 * to ShopMN.BuyClick.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopCard : MonoBehaviour
{
    public int id;
    public Image ItemImage;
    public Image IconType;
    public Text PriceText;
    public Text CountText;
    public GameObject soldOut;

    private bool isSoldOut;

    

    public void BuyClick()
    {
        ShopMN.instance.BuyClick(id);
    }

    public void setSoldOut(bool isSoldOut)
    {
        soldOut.SetActive(isSoldOut);
    }

    
}
