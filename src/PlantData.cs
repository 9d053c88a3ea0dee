/// <summary>
/// A serializable plant record whose constructor copies each argument to its like-named field,
/// leaving isBattle false. getTanCong and getSinhLuc scale base tanCong and sinhLuc by the
/// percentages in their comment, with integer division that truncates: tanCong 50 at level 2 with
/// pointAtk 1 and slDa 1 gives 50 + 50*(20+10+20)/100 = 75, and tanCong 15 at level 1 gives 15 +
/// 150/100 = 16. pointDef and pointSpd enter neither result.
/// </summary>
[System.Serializable]
public class PlantData
{
    public int id;
    public string name;
    public int level;
    public int kinhNghiem;
    public int tanCong; // tan cong goc
    public int sinhLuc; // sinh luc goc
    public int pointAtk;
    public int pointHP;
    public int pointDef;
    public int pointSpd;
    public int slDa; // so da (rune)
    public string content;
    public float DelayAttack;
    public float DelayItem;
    public int SoLaCay;
    public bool isBattle;

    public PlantData(int id, string name, int level, int kinhNghiem, int tanCong, int sinhLuc, int pointAtk, int pointHP,
        int pointDef, int pointSpd, int slDa, string content, float DelayAttack, float DelayItem, int SoLaCay)
    {
        this.id = id;
        this.name = name;
        this.level = level;
        this.kinhNghiem = kinhNghiem;
        this.tanCong = tanCong;
        this.sinhLuc = sinhLuc;
        this.pointAtk = pointAtk;
        this.pointHP = pointHP;
        this.pointDef = pointDef;
        this.pointSpd = pointSpd;
        this.slDa = slDa;
        this.content = content;
        this.DelayAttack = DelayAttack;
        this.DelayItem = DelayItem;
        this.SoLaCay = SoLaCay;
    }

    // moi cap +10%, moi diem +10%, moi da +20%
    public int getTanCong()
    {
        return tanCong + tanCong * (level * 10 + pointAtk * 10 + slDa * 20) / 100;
    }

    public int getSinhLuc()
    {
        return sinhLuc + sinhLuc * (level * 10 + pointHP * 10 + slDa * 20) / 100;
    }
}
