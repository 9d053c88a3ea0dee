/*
 * Heals every plant on a repeating timer. After each PlantBase cooldown it spawns the heal effect
 * and a leaf tagged like this plant, then waits one second. It then asks PlayManager to raise all
 * HP by a tenth of MaxHP and grants experience. Start registers this object as PlantBase's
 * listener and passes the row value to the heal effect prefab.
 */
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class BongCai : MonoBehaviour, ActionListien
{

    [SerializeField]
    private GameObject effectSkillHeal;
    [SerializeField]
    private GameObject Leaf;
    public Transform sighStart;
    public Transform sighEnd;
    public bool spotted = false;
    bool attaking;

    // Use this for initialization
    private void Start()
    {
        GetComponent<PlantBase>().setListen(this);
        StartCoroutine(doHpAll());
        setHang(GetComponent<PlantBase>().hang);
    }

    IEnumerator doHpAll()
    {
        while (true)
        {
            yield return new WaitForSeconds(GetComponent<PlantBase>().cooldown);
            Instantiate(effectSkillHeal, transform);
            SwampLeaf();
            yield return  new WaitForSeconds(1f);
            // The cast truncates: MaxHP 50 gives 5 HP per cycle, and MaxHP 55 (5.5) also gives 5.
            PlayManager.instance.upHPAll((int)(GetComponent<PlantBase>().MaxHP * 0.1f), gameObject);
            GetComponent<PlantBase>().IncreateExp();
        }
    }

    private void SwampLeaf()
    {
        GameObject  go = Instantiate(Leaf, transform);
        go.tag = GetComponent<PlantBase>().tag;
        go.SetActive(true);
    }

    public void hoimauAll(int hp)
    {

    }

    public void setHang(int hang)
    {
        effectSkillHeal.GetComponent<EffectDestroy>().setHang(hang);
    }
}
