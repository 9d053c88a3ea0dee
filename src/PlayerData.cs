/*
 * A serializable save record with defaults: a new player starts with zero currencies, plantUnlock
 * 16 and empty lists, so cay must be filled before AddPoint or AddRune index it.
 */
using System.Collections.Generic;

[System.Serializable]
public class PlayerData
{
    public string ten = "Player";
    public int level = 0;
    public int kinhNghiem = 0;
    public int kimCuong = 0;
    public int vang = 0;
    public int SoRuby = 0;
    // so vat pham xuat tran
    public int SoItem = 0;
    public int plantUnlock = 16;
    public List<PlantData> cay = new List<PlantData>();
    public List<Item> storeItems = new List<Item>();
    public List<Item> stackItems = new List<Item>();
    public List<ItemShopData> ItemShops = new List<ItemShopData>();
    public int ItemShopCount = 0;
}
