/// <summary>
/// A serializable record of five public fields, each set from the constructor argument of the same
/// name.
/// </summary>
[System.Serializable]
public class Item
{
    public int id;
    public string name;
    public string info;
    public int soluong;
    public int dongia;

    public Item(int id, string name, string info, int soluong, int dongia)
    {
        this.id = id;
        this.name = name;
        this.info = info;
        this.soluong = soluong;
        this.dongia = dongia;
    }
}
