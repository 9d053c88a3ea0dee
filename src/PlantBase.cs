/*
 * Holds a plant's stats and the state that its behaviour scripts read: HP, cooldown, damage, row
 * (hang), slot id and temporary boosts. Both damage and healing go through hasAttacked, which
 * clamps hp to 0..MaxHP, refreshes imageBar and, at zero, asks PlayManager to remove the plant
 * from its slot. Start spawns the hidden target marker and one boost icon per prefab;
 * effectSkill's coroutines show an icon and set attackBoots or hpBoots for fifteen seconds.
 * Trigger callbacks report this plant's tag to PlayManager as the current skill target.
 */
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class PlantBase : MonoBehaviour
{

    public int id = -1;
    /// <summary>
    /// Stays -1 until assigned; passed to PlayManager.removePlant when the plant dies.
    /// </summary>
    [HideInInspector] public int odatId = -1;
    [HideInInspector]
    public int hang = 1; //mặc định hàng đầu tiên
    public float MaxHP = 50;
    public float hp = 50;
    /// <summary>
    /// Seconds between actions, read by the behaviour scripts (Xuhao, BongCai, XuongRong).
    /// </summary>
    public float cooldown = 5;
    public float damage = 20f;
    public GameObject Spine;

    [SerializeField]
    public GameObject EffectHp;
    [SerializeField]
    private GameObject effectTarget;
    [SerializeField]
    private List<GameObject> iconEffectBoot;

    [SerializeField]
    private GameObject effectBooted;
    [SerializeField]
    private List<GameObject> bootsEffect;

    private GameObject Effect1;
    private List<GameObject> ListIconEffect;
    public Image imageBar;
    /// <summary>
    /// Added to bullet damage by Xuhao while an attack boost runs; reset to 0 when the boost ends.
    /// </summary>
    public float attackBoots = 0;
    public float hpBoots = 0;
    private bool isBootting = false;
    /// <summary>
    /// Set by setListen; BongCai registers itself here in its Start.
    /// </summary>
    private ActionListien listien;
    float healTime = 0;


    public void setListen(ActionListien listien)
    {
        this.listien = listien;
    }
    void Start()
    {
        Effect1 = Instantiate(effectTarget,transform);
        Effect1.tag = transform.tag;
        Effect1.SetActive(false);
        ListIconEffect = new List<GameObject>();
        // Icons are created in list order, so ListIconEffect[id] matches skill id only if
        // iconEffectBoot is ordered by skill id.
        foreach (GameObject goIcon in iconEffectBoot)
        {
            GameObject go = Instantiate(goIcon, transform);
            go.tag = transform.tag;
            ListIconEffect.Add(go);
        }
    }
    //------------------Status------------------//
    // chi so 
    public void changeHP(float damage)
    {
        // Negative damage heals. Example: hp 45, MaxHP 50, damage -10 gives 55, which is clamped
        // to 50.
        hp -= damage;
        if (hp < 0)
            hp = 0;
        if (hp > MaxHP)
            hp = MaxHP;
    }

    public float getHpBarValue()
    {
        // Gives the 0..1 fill for imageBar; MaxHP must not be zero.
        return hp / MaxHP;
    }


    private void OnMouseDown()
    {
        // Each tap on the plant deals 5 damage.
        hasAttacked(5);
    }
    public void hasAttacked(float damage)
    {
        changeHP(damage);
        imageBar.fillAmount = getHpBarValue();
        // An exact comparison works here because changeHP clamps any overshoot to exactly 0.
        if (hp == 0)
        {
            atcDead();
        }
    }

    public void atcDead()
    {
       PlayManager.instance.removePlant(odatId, gameObject);
    }

    public void increateHp(int inHp)
    {
        GameObject go = Instantiate(EffectHp, transform);
        go.GetComponent<EffectDestroy>().setHang(hang);
        // Heals by passing negative damage, so healing also clamps and redraws the bar.
        hasAttacked(-inHp);
        imageBar.fillAmount = getHpBarValue();
    }

    public void increateHp(int hp, float time)
    {
        StartCoroutine(increateHpIE(hp, time));
    }

    IEnumerator increateHpIE(int hp, float time)
    {
        yield return new WaitForSeconds(time);
        increateHp(hp);
    }

    public void setHang(int hang)
    {
        this.hang = hang;
        // Rows step by 5 in sorting order, so row 4 draws over row 1. Values outside 1 to 4 set
        // hang but leave the sorting orders unchanged.
        switch (hang)
        {            
            case 1:
                GetComponentInChildren<Canvas>().sortingOrder = 5;               
                Spine.GetComponent<MeshRenderer>().sortingOrder = 5;
                break;
            case 2:
                GetComponentInChildren<Canvas>().sortingOrder = 10;
               
                Spine.GetComponent<MeshRenderer>().sortingOrder = 10;
                break;
            case 3:
                GetComponentInChildren<Canvas>().sortingOrder = 15;
              
                Spine.GetComponent<MeshRenderer>().sortingOrder = 15;
                break; 
            case 4:
                GetComponentInChildren<Canvas>().sortingOrder = 20;
              
                Spine.GetComponent<MeshRenderer>().sortingOrder = 20;
                break;            
        }
    }

    public void IncreateExp()
    {
        // Reports this plant's id with Utils.EXP_PER to PlayManager.
        PlayManager.instance.getListBattleData(id, Utils.EXP_PER);
    }



    private void OnTriggerEnter2D(Collider2D target)
    {
        if (target.tag == "ItemSkill")
        {
            activeTaget();
        }
    }

    private void OnTriggerExit2D()
    {
        //deactiveTaget       
        PlayManager.instance.SetCurrentTagetSkill(string.Empty);
    }

    private void activeTaget()
    {
        PlayManager.instance.SetCurrentTagetSkill(gameObject.tag);
    }




    //-------------------------Effect------------------------//

    public void showEffect(bool check)
    {
        Effect1.SetActive(check);
    }

    public void effectSkill(int id)
    {
        switch (id)
        {
            // 0 : chiến binh mộc : Giáp 
            //1: chiến binh lửa :  dame
            //2: vũ công : Nhảy vào mau
            //3: Hứng gió
            //4: Bôt ếch : Hỗn hợp ( đỡ dame, mau )
            case 0:
                StartCoroutine(bootDef(id));
                break;
            case 1:
                StartCoroutine(bootAttack(id));
                break;
            case 2:
                StartCoroutine(bootHP(id));
                break;
            // Skill 3 has no effect here.
            case 3:
               
                break; 
            case 4:
                StartCoroutine(bootSpeed(id));
                break;
        }
    }



    private IEnumerator bootDef(int id)
    {
        // Skill id indexes both bootsEffect and ListIconEffect, so both lists need an entry at
        // that index.
        GameObject goEff = Instantiate(bootsEffect[id], transform);
        goEff.tag = transform.tag;
        yield return new WaitForSeconds(0.8f);        
        isBootting = true;
        // 20% of MaxHP; MaxHP 50 gives 10.
        hpBoots = (MaxHP * 20) / 100;
        ListIconEffect[id].SetActive(true);
        yield return new WaitForSeconds(15);
        ListIconEffect[id].SetActive(false);       
        hpBoots = 0;
        isBootting = false;
    }

    private IEnumerator bootAttack(int id)
    {
        GameObject goEff = Instantiate(bootsEffect[id], transform);
        goEff.tag = transform.tag;
        yield return new WaitForSeconds(0.8f);
        isBootting = true;
        // 20% of damage; damage 20 gives 4.
        attackBoots = (damage * 20) / 100;
        ListIconEffect[id].SetActive(true);
        yield return new WaitForSeconds(15);
        ListIconEffect[id].SetActive(false);
        attackBoots = 0;
        isBootting = false;
    }

    private IEnumerator bootHP(int id)
    {
        GameObject goEff = Instantiate(bootsEffect[id], transform);
        goEff.tag = transform.tag;
        goEff.SetActive(true);
        yield return new WaitForSeconds(0.8f);
        isBootting = true;       
        healTime = 0;
        // Heals at 5, 10 and 15 s, then stops when healTime reaches 15. That is three heals of 10%
        // of MaxHP each, so MaxHP 50 gives 5 per heal and 15 in total.
        do
        {
            yield return new WaitForSeconds(5f);
            increateHp((int)(MaxHP * 10 / 100));
            healTime += 5f;
        } while (healTime < 15);

        goEff.SetActive(false);     
        isBootting = false;
    }

    private IEnumerator bootSpeed(int id)
    {
        GameObject goEff = Instantiate(bootsEffect[id], transform);
        goEff.tag = transform.tag;
        yield return new WaitForSeconds(0.8f);
        isBootting = true;
        // 15% of each; damage 20 and MaxHP 50 give 3 and 7.5.
        attackBoots = (damage * 15) / 100;
        hpBoots = (MaxHP * 15) / 100;
        ListIconEffect[id].SetActive(true);
        yield return new WaitForSeconds(15f);
        ListIconEffect[id].SetActive(false);
        attackBoots = 0;
        hpBoots = 0;
        isBootting = false;
    }
}
