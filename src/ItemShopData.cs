/// <summary>
/// A serializable record of four ints, each set from the like-named constructor argument; Type
/// takes the codes noted beside it.
/// </summary>
[System.Serializable]
public class ItemShopData
{
    public int Id;
    public int ItemID;
    public int Type; // 0 kim cuong, 1 vang
    public int Sll;

    public ItemShopData(int Id, int ItemID, int Type, int Sll)
    {
        this.Id = Id;
        this.ItemID = ItemID;
        this.Type = Type;
        this.Sll = Sll;
    }
}
