/*
 * Drives one enemy as a chain of coroutines: doMove walks it along x each physics step and
 * linecasts on the Plants layer, handing off to doFind once a collider with its own tag is hit;
 * doFind starts doSkill or doAttack, each returning to doFind, which falls back to doMove when
 * nothing is in range. Until the skill is used the cast reaches EndPointSkill, later only
 * EndPoint. Debuff coroutines run beside this chain and share speed, huong, the Spine time scale
 * and tint, restoring the defaults captured in Start.
 */
using Spine;
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss : MonoBehaviour
{
    [SerializeField] private SkeletonAnimation SpineAnim;

    public float speed = 1f;
    [SerializeField] private GameObject debuffPoint;

    [SerializeField] private Transform StartPoint;
    [SerializeField] private Transform EndPoint;
    [SerializeField] private Transform EndPointSkill;
    [SerializeField] private Transform PointEffect;
    [SerializeField] private Transform PointBossSkill;
    [SerializeField] private float Attack = 5f;
    [SerializeField] private List<GameObject> DebuffPrefab;
    [SerializeField] private GameObject DongBangEffect;
    [SerializeField] private GameObject AttackEffect;
    [SerializeField] private GameObject BossSkillEffect;
    [SerializeField] private GameObject SkillActiveEffect;
    [SerializeField] private GameObject SkillEffect;
    public float attackTimeFirst = 1f;
    public float attackTimeSecond = 1f;
    /// <summary>
    /// Direction multiplier on x: -1 walks left, set to 1 only while a roll back runs.
    /// </summary>
    private float huong = -1f;
    /// <summary>
    /// True until the first skill fires; while true the search cast uses EndPointSkill instead of
    /// EndPoint.
    /// </summary>
    private bool hasSkill=true;
    private float cooldownSkill = 3f;
    int hang = 0;
    bool spotted;
    GameObject skillAcitve;
    GameObject dongBang;
    /// <summary>
    /// While true doMove skips both stepping and searching, and doAttack and doSkill do nothing
    /// when started.
    /// </summary>
    bool isfreeze=false;
    float DefaultSpeed;
    float SpineTimeScaleDefault;
    /// <summary>
    /// Per-boss instances of DebuffPrefab placed at debuffPoint; index 0 shows roll back, 1 poison,
    /// 2 slow, so at least three prefabs are required.
    /// </summary>
    List<GameObject> debuffs;
    bool isRollBack = false;
    float x;
    private void Start()
    {

        StartCoroutine(doMove());
        skillAcitve = Instantiate(SkillActiveEffect, transform);
        skillAcitve.tag = tag;
        skillAcitve.SetActive(false);
        DefaultSpeed = speed;
        SpineTimeScaleDefault = SpineAnim.timeScale;
        debuffs = new List<GameObject>();
        foreach(GameObject go in DebuffPrefab)
        {
            GameObject debuff = Instantiate(go,transform);
            debuff.tag = gameObject.tag;
            debuff.transform.position = debuffPoint.transform.position;
            debuffs.Add(debuff);
        }
    }
    IEnumerator doMove()
    {
        SpineAnim.state.SetAnimation(1, "move", true);
        while (true)
        {

            yield return new WaitForFixedUpdate();
            if (!isfreeze)
            {
                // At speed 1 and a 0.02 s fixed step the boss moves 0.02 units left per step;
                // speed 0 from a debuff holds it in place.
                float newX = this.transform.position.x + huong * speed * Time.fixedDeltaTime;
                this.transform.position = new Vector3(newX, this.transform.position.y, this.transform.position.z);


                Debug.DrawLine(StartPoint.position, EndPoint.position, Color.red);
                RaycastHit2D check = Physics2D.Linecast(StartPoint.position, EndPoint.position, 1 << LayerMask.NameToLayer("Plants"));
                if (hasSkill)
                {
                    check = Physics2D.Linecast(StartPoint.position, EndPointSkill.position, 1 << LayerMask.NameToLayer("Plants"));

                }
                else
                {
                    check = Physics2D.Linecast(StartPoint.position, EndPoint.position, 1 << LayerMask.NameToLayer("Plants"));

                }
                // Only a collider with this boss's tag counts, so plants with other tags are
                // passed by; breaking ends doMove so only one behaviour coroutine runs.
                if (check && check.collider.tag == this.gameObject.tag)
                {
                    StartCoroutine(doFind());
                    break;
                }
            }
        }
    }
    IEnumerator doFind()
    {
        // Runs a single check after one physics step: a hit with this boss's tag starts the skill
        // or attack, anything else resumes walking, and either way the loop exits.
        while (!spotted)
        {
            yield return new WaitForFixedUpdate();
            Debug.DrawLine(StartPoint.position, EndPoint.position, Color.green);
            RaycastHit2D hit = Physics2D.Linecast(StartPoint.position, EndPoint.position, 1 << LayerMask.NameToLayer("Plants"));
            if (hasSkill)
            {
                hit = Physics2D.Linecast(StartPoint.position, EndPointSkill.position, 1 << LayerMask.NameToLayer("Plants"));

            }
            else
            {
                hit = Physics2D.Linecast(StartPoint.position, EndPoint.position, 1 << LayerMask.NameToLayer("Plants"));
            }
            if (hit && hit.collider.tag == this.gameObject.tag)
            {
                if (hasSkill)
                {
                    StartCoroutine(doSkill(hit.collider.gameObject));

                }
                else
                {
                    StartCoroutine(doAttack());

                }
                break;
            }
            else
            {
                StartCoroutine(doMove());
                break;
            }

        }
    }

    IEnumerator doAttack()
    {
        if (!isfreeze)
        {
            SpineAnim.state.SetAnimation(1, "atk", false);
            // One cycle takes attackTimeFirst plus attackTimeSecond, 2 s with the defaults; the
            // bullet spawns between the two waits as a child of PointEffect carrying the current
            // Attack.
            yield return new WaitForSeconds(attackTimeFirst);
            GameObject bullet = Instantiate(AttackEffect, PointEffect);
            bullet.tag = this.gameObject.tag;
            bullet.GetComponent<ZombieEffectAttack>().damage = Attack;
            yield return new WaitForSeconds(attackTimeSecond);
            SpineAnim.state.SetAnimation(1, "stand", true);


            StartCoroutine(doFind());
        }
        else
        {
            StartCoroutine(doFind());
        }
    }
    IEnumerator doSkill(GameObject target)
    {
        if (!isfreeze)
        {
            // Cleared before the wind-up so every later search uses the shorter EndPoint cast and
            // the skill fires once per boss.
            hasSkill = false;
            SpineAnim.state.SetAnimation(1, "atk2", false);
            yield return new WaitForSeconds(attackTimeFirst);
            // The target may be destroyed during the wind-up; Unity's null check then skips the
            // bullet while the rest of the cycle still runs.
            if (target != null)
            {
                GameObject go = Instantiate(BossSkillEffect, PointBossSkill.transform.position, Quaternion.identity);
                go.tag = this.gameObject.tag;
                go.GetComponent<ZombieBullet>().SetTarget(target);
                go.SetActive(true);
            }
            yield return new WaitForSeconds(attackTimeSecond);
            SpineAnim.state.SetAnimation(1,"stand",true);

            StartCoroutine(doFind());
        }
        else
        {
            StartCoroutine(doFind());
        }
    }
    public void SetHang(int hang)
    {
        this.hang = hang;
        // Rows 1 to 4 give the skeleton sorting orders 5, 10, 15, 20 so higher rows draw in front,
        // with the child Canvas one above it; other values keep the current orders.
        switch (this.hang)
        {
            case 1:
                {
                    GetComponentInChildren<Canvas>().sortingOrder =  6 ;
                    SpineAnim.gameObject.GetComponent<MeshRenderer>().sortingOrder = 5 ;
                    break;
                }
            case 2:
                {
                    GetComponentInChildren<Canvas>().sortingOrder = 11 ;
                    SpineAnim.gameObject.GetComponent<MeshRenderer>().sortingOrder = 10 ;
                    break;
                }
            case 3:
                {
                    GetComponentInChildren<Canvas>().sortingOrder = 16 ;
                    SpineAnim.gameObject.GetComponent<MeshRenderer>().sortingOrder = 15 ;

                    break;
                }
            case 4:
                {

                    GetComponentInChildren<Canvas>().sortingOrder =  21 ;
                    SpineAnim.gameObject.GetComponent<MeshRenderer>().sortingOrder =  20 ;
                    break;
                }
            default:
                break;
        }
        // The freeze overlay is created here, sorted one above the skeleton (row 2 gives 11), so
        // SetHang must run before any freeze reaches FeezeIE.
        dongBang = Instantiate(DongBangEffect,transform);
        dongBang.GetComponent<SpriteRenderer>().sortingOrder = SpineAnim.gameObject.GetComponent<MeshRenderer>().sortingOrder + 1;
        dongBang.SetActive(false);
    }
    private void OnTriggerEnter2D(Collider2D target)
    {
        // Reaching the finish trigger hands this object to PlayManager.RemoveHead; entering an
        // ItemSkill area marks this boss's tag as the current skill target, cleared again on exit.
        if (target.tag == "GameFinsih")
        {
            PlayManager.instance.RemoveHead(this.gameObject);
        }
        if (target.tag == "ItemSkill")
        {
            activeTaget();
        }
    }
    private void OnTriggerExit2D(Collider2D target)
    {
        if (target.tag == "ItemSkill")
        {
            PlayManager.instance.SetCurrentTagetSkill(string.Empty);
        }
    }
    private void activeTaget()
    {
        PlayManager.instance.SetCurrentTagetSkill(this.gameObject.tag);
    }
    public void RollBack()
    {
        float perecent = UnityEngine.Random.Range(0f, 1f);
        // A 45% chance per call: a roll of 0.3 starts a roll back, 0.5 does not, and calls during
        // a running roll back are ignored.
        if (perecent < 0.45f && !isRollBack)
        {
            StartCoroutine(RollBackIE());
        }
    }
    public void Slow()
    {
        StartCoroutine(SlowIE());
    }
    public void ShowEffect(bool check)
    {
        skillAcitve.SetActive(check);
    }
    public void ThunderBoild(float damage)
    {
        StartCoroutine(ThunderBoltIE(damage));
    }
    public void TakeDebuf(int id)
    {
        // Calls while a freeze holds are ignored; isfreeze is set only 0.5 s into FeezeIE.
        if(!isfreeze)
        {
            StartCoroutine(FeezeIE());
        }
    }
    public void EffectPosion(float damage)
    {
        if(isPosion == false)
        {
            StartCoroutine(PosionIE(damage));
        }
    }
    IEnumerator RollBackIE()
    {
        isRollBack = true;
        debuffs[0].SetActive(true);
        // Facing is flipped with the direction by negating the skeleton's x scale and flipped back
        // after 1.6 s; at speed 1 this carries the boss 1.6 units back.
        huong = 1;
        SpineAnim.gameObject.transform.localScale = new Vector3(-1 * SpineAnim.gameObject.transform.localScale.x, SpineAnim.gameObject.transform.localScale.y, SpineAnim.gameObject.transform.localScale.z);
        yield return new WaitForSeconds(1.6f);
        huong = -1;
        SpineAnim.gameObject.transform.localScale = new Vector3(-1 * SpineAnim.gameObject.transform.localScale.x, SpineAnim.gameObject.transform.localScale.y, SpineAnim.gameObject.transform.localScale.z);
        debuffs[0].SetActive(false);
        isRollBack = false;
    }
    IEnumerator SlowIE()
    {
        debuffs[2].SetActive(true);
        // Halves movement and animation for 3 s, then restores the Start defaults (left to a
        // freeze that still holds) and a white tint, which also clears any poison tint if they
        // overlap.
        speed = DefaultSpeed * 0.5f;
        SpineAnim.timeScale = SpineTimeScaleDefault * 0.5f;
        SpineAnim.skeleton.SetColor(PlayManager.instance.colorSlow);
        yield return new WaitForSeconds(3f);
        if (!isfreeze)
        {
            speed = DefaultSpeed;
            SpineAnim.timeScale = SpineTimeScaleDefault ;
        }
        SpineAnim.Skeleton.SetColor(Color.white);
        debuffs[2].SetActive(false);
    }
    IEnumerator FeezeIE()
    {
        GameObject go = Instantiate(SkillEffect);
        go.SetActive(true);
        // After a 0.5 s delay the ice overlay appears and movement and animation stop for 6 s,
        // then the Start defaults return.
        yield return new WaitForSeconds(0.5f);
        dongBang.SetActive(true);
        isfreeze = true;
        SpineAnim.timeScale = 0f;
        speed = 0f;
        yield return new WaitForSeconds(6f);
        isfreeze = false;
        SpineAnim.timeScale = SpineTimeScaleDefault;
        speed = DefaultSpeed;
        dongBang.SetActive(false);
    }
    bool isPosion;
    int countPosion;
    IEnumerator PosionIE(float damage)
    {
        debuffs[1].SetActive(true);
        isPosion = true;
        SpineAnim.skeleton.SetColor(PlayManager.instance.colorPosions);
        // The do-while deals five ticks one second apart through TakenDamage on this object; 2 per
        // tick gives 10 over 5 s, then the counter resets for the next poison.
        do
        {
            yield return new WaitForSeconds(1f);
            this.SendMessage("TakenDamage",damage);
            countPosion++;
        } while (countPosion < 5);

        isPosion = false ;
        SpineAnim.skeleton.SetColor(Color.white);
        countPosion = 0;
        debuffs[1].SetActive(false);
    }
    IEnumerator ThunderBoltIE(float damage)
    {
        // Damage lands at once, then movement and animation pause for 1 s before the defaults
        // return, unless a freeze still holds.
        speed = 0f;
        SpineAnim.timeScale = 0f;
        this.SendMessage("TakenDamage", damage);
        yield return new WaitForSeconds(1f);
        if (!isfreeze)
        {
            SpineAnim.timeScale = SpineTimeScaleDefault;
            speed = DefaultSpeed;
        }
    }
    public void BuffStat(float pecent)
    {
        // Raises Attack by a percentage of its current value, so buffs compound: 5 with 20 gives
        // 6, again 7.2; only bullets spawned afterwards carry it.
        Attack = Attack + Attack * (pecent / 100f);
    }
}
