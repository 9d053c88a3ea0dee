/*
 * Drives a boss enemy that walks left along its row and stops for a collider on the Plants layer
 * carrying its own tag. It then either casts a skill or makes a normal attack. doMove, doFind,
 * doAttack and doSkill hand control to one another, so only one behaviour loop runs at a time.
 * While hasSkill is true, scans reach to EndPointSkill instead of EndPoint. Using the skill clears
 * the flag until resetSkill's 3 s countdown refills it. The debuff methods change the shared
 * speed, direction, freeze flag and Spine time scale that the movement loop reads.
 */
using System;

using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

public class BossWolf : MonoBehaviour
{
    [SerializeField] private SkeletonAnimation SpineAnim;
    [SerializeField] private Transform debuffPoint;
    [SerializeField] private Transform StartPoint;
    [SerializeField] private Transform EndPoint;
    /// <summary>
    /// End of the scan line used while the skill is ready.
    /// </summary>
    [SerializeField] private Transform EndPointSkill;

    [SerializeField]
    private Transform PointEffect;

    [SerializeField]
    private Transform PointBossSkill;

    [SerializeField] private List<GameObject> DebuffPrefab;
    [SerializeField] private GameObject SkillActiveEffect;
    [SerializeField] private GameObject SkillEffect;
    [SerializeField] private GameObject DongBangEffect;
    [SerializeField] private GameObject AttackEffect;
    [SerializeField] private GameObject BossSkillEffect;
    [SerializeField] private GameObject EffectExpoTakenDame;

    private int hang;
    private bool spotted = false;
    private GameObject skillAcitve;
    private GameObject dongBang;
    private bool isfreeze = false;

    [SerializeField] private float Attack = 5;
    public float speed = 1;
    public float attackTimeFirst = 1;
    public float attackTimeSecond = 1;
    private float DefaultSpeed;
    float huong = -1;
    private float SpineTimeScaleDefault;
    /// <summary>
    /// hasSkill starts true, so the first target found gets the skill rather than a normal attack.
    /// </summary>
    private bool hasSkill = true;
    private float cooldownSkill = 3;

    /// <summary>
    /// Child debuff icons in DebuffPrefab order. Index 0 is roll-back, 1 is poison and 2 is slow,
    /// so at least three prefabs are needed.
    /// </summary>
    private List<GameObject> debuffs;
    private bool isRollBack = false;
    private float x;
    private int countPosion = 0;
    private bool isPosion = false;
    /// <summary>
    /// Speed and Spine time scale are captured here as the defaults every debuff restores to.
    /// </summary>
    void Start()
    {
        // doMove runs only up to its first yield here, so the fields below are set before its
        // first movement step.
        StartCoroutine(doMove());
        skillAcitve = Instantiate(SkillActiveEffect, transform);
        skillAcitve.tag = this.tag;
        skillAcitve.SetActive(false);
        DefaultSpeed = speed;
        SpineTimeScaleDefault = SpineAnim.timeScale;
        debuffs = new List<GameObject>();
        foreach (var item in DebuffPrefab)
        {
            var debuff = Instantiate(item, transform);
            debuff.tag = this.gameObject.tag;
            debuff.transform.position = debuffPoint.position;
            debuffs.Add(debuff);
        }
    }

    /// <summary>
    /// On each unfrozen fixed step, x moves by huong * speed * fixedDeltaTime and the Plants layer
    /// is scanned. While frozen, the loop only waits.
    /// </summary>
    IEnumerator doMove()
    {
        SpineAnim.state.SetAnimation(1, "move", true);
        while (true)
        {
            yield return new WaitForFixedUpdate();
            if (!isfreeze)
            {
                float newX = transform.position.x + huong * speed * Time.fixedDeltaTime;
                transform.position = new Vector3(newX, transform.position.y, transform.position.z);
                Debug.DrawLine(StartPoint.position, EndPoint.position, Color.red);
                var hit =
                    Physics2D.Linecast(StartPoint.position, EndPoint.position, 1 << LayerMask.NameToLayer("Plants"));
                // The first linecast result is replaced here: the scan ends at EndPointSkill while
                // the skill is ready, and at EndPoint otherwise.
                if (hasSkill)
                {
                    hit =
                  Physics2D.Linecast(StartPoint.position, EndPointSkill.position, 1 << LayerMask.NameToLayer("Plants"));
                }
                else
                {
                    hit =
                   Physics2D.Linecast(StartPoint.position, EndPoint.position, 1 << LayerMask.NameToLayer("Plants"));
                }
                // Only a collider sharing the boss's tag stops the walk and passes control to
                // doFind.
                if (hit && hit.collider.tag == this.gameObject.tag)
                {
                    StartCoroutine(doFind());
                    break;
                }

                // The cooldown advances only on steps where the boss walks unfrozen and finds no
                // target.
                resetSkill(Time.deltaTime);
            }
        }
    }

    /// <summary>
    /// Both branches break, so the loop body runs once. It waits one fixed step and rescans; it
    /// then starts doSkill or doAttack if the target is still there, or resumes doMove if not.
    /// </summary>
    IEnumerator doFind()
    {
        while (!spotted)
        {
            yield return new WaitForFixedUpdate();
            Debug.DrawLine(StartPoint.position, EndPoint.position, Color.green);
            var hit =
                Physics2D.Linecast(StartPoint.position, EndPoint.position, 1 << LayerMask.NameToLayer("Plants"));
            if (hasSkill)
            {
                hit =
              Physics2D.Linecast(StartPoint.position, EndPointSkill.position, 1 << LayerMask.NameToLayer("Plants"));
            }
            else
            {
                hit =
               Physics2D.Linecast(StartPoint.position, EndPoint.position, 1 << LayerMask.NameToLayer("Plants"));
            }
            if (hit && hit.collider.tag == this.gameObject.tag)
            {
                // hasSkill is read again here, so the action chosen always matches the line that
                // was just scanned.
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

            StartCoroutine(doMove());

            break;
        }
    }

    /// <summary>
    /// Counts the cooldown down by the given time. On reaching zero it refills the cooldown to 3
    /// and marks the skill ready, and it keeps counting even while the skill is already ready. For
    /// example, if the cooldown is 1.5 when the skill fires, one attack with default times
    /// subtracts 2, giving -0.5, so the skill is ready again at once.
    /// </summary>
    void resetSkill(float time)
    {
        cooldownSkill -= time;
        if (cooldownSkill<=0)
        {
            cooldownSkill = 3;
            hasSkill = true;
        }
    }

    /// <summary>
    /// The freeze check happens only at the start. While frozen, control bounces through doFind
    /// every fixed step.
    /// </summary>
    IEnumerator doAttack()
    {
        if (!isfreeze)
        {
            SpineAnim.state.SetAnimation(1, "atk", false);
            yield return new WaitForSeconds(attackTimeFirst);
            // The attack effect carries the boss tag and the current Attack value as its damage.
            var effect = Instantiate(AttackEffect, PointEffect);
            effect.tag = this.gameObject.tag;
            effect.GetComponent<ZombieEffectAttack>().damage = Attack;
            yield return new WaitForSeconds(attackTimeSecond);
            SpineAnim.state.SetAnimation(1, "stand", true);
            StartCoroutine(doFind());
            // doFind runs only up to its first wait before this line, so its next scan already
            // sees the updated cooldown.
            resetSkill(attackTimeFirst + attackTimeSecond);
        }
        else
        {
            StartCoroutine(doFind());
        }
    }

    /// <summary>
    /// hasSkill is cleared before the first wait, so later scans use EndPoint. The cooldown is not
    /// reset here and continues from whatever value it has.
    /// </summary>
    IEnumerator doSkill(GameObject target)
    {
        if (!isfreeze)
        {
            hasSkill = false;
            SpineAnim.state.SetAnimation(1, "atk2", false);
            yield return new WaitForSeconds(attackTimeFirst);
            var effect = Instantiate(BossSkillEffect, PointBossSkill);
            effect.tag = this.gameObject.tag;
            // Unity's null test also treats a destroyed target as null. PlayManager's
            // getListZombieBuff is called only when the target still exists.
            if (target != null)
            {

                PlayManager.instance.getListZombieBuff();
            }
            
            yield return new WaitForSeconds(attackTimeSecond);
            SpineAnim.state.SetAnimation(1, "stand", true);
            StartCoroutine(doFind());
        }
        else
        {
            StartCoroutine(doFind());
        }
    }

    /// <summary>
    /// Spawns an active EffectExpoTakenDame as a child of pos, tagged with the boss's tag.
    /// </summary>
    void CreateEffectLine(Transform pos)
    {
        var go = Instantiate(EffectExpoTakenDame, pos);
        go.tag = this.gameObject.tag;
        go.SetActive(true);
    }

    /// <summary>
    /// Sorting orders are 5 × row for the mesh and one more for the Canvas and the ice overlay. For
    /// example, row 1 gives 5, 6 and 6. Other rows keep their current orders.
    /// </summary>
    public void SetHang(int hang)
    {
        this.hang = hang;

        switch (hang)
        {
            case 1:
                GetComponentInChildren<Canvas>().sortingOrder = 6;
                SpineAnim.gameObject.GetComponent<MeshRenderer>().sortingOrder = 5;
                break;
            case 2:
                GetComponentInChildren<Canvas>().sortingOrder = 11;
                SpineAnim.gameObject.GetComponent<MeshRenderer>().sortingOrder = 10;
                break;
            case 3:
                GetComponentInChildren<Canvas>().sortingOrder = 16;
                SpineAnim.gameObject.GetComponent<MeshRenderer>().sortingOrder = 15;
                break;
            case 4:
                GetComponentInChildren<Canvas>().sortingOrder = 21;
                SpineAnim.gameObject.GetComponent<MeshRenderer>().sortingOrder = 20;
                break;
        }

        // The overlay exists only after this call, so a freeze must not reach FeezeIE's activation
        // of it before SetHang has run.
        dongBang = Instantiate(DongBangEffect, transform);
        dongBang.GetComponent<SpriteRenderer>().sortingOrder = SpineAnim.gameObject.GetComponent<MeshRenderer>().sortingOrder + 1;
        dongBang.SetActive(false);
    }

    /// <summary>
    /// GameFinsih and ItemSkill are checked independently of each other.
    /// </summary>
    void OnTriggerEnter2D(Collider2D target)
    {
        if (target.tag == "GameFinsih")
        {
            PlayManager.instance.RemoveHead(gameObject);
        }

        if (target.tag == "ItemSkill")
        {
            activeTaget();
        }
    }

    void OnTriggerExit2D(Collider2D target)
    {
        // Clears the current skill target by passing an empty string.
        if (target.tag == "ItemSkill")
        {
            PlayManager.instance.SetCurrentTagetSkill(string.Empty);
        }
    }

    void activeTaget()
    {
        PlayManager.instance.SetCurrentTagetSkill(gameObject.tag);
    }

    /// <summary>
    /// Triggers with a 45% chance, and never while a roll-back is already running.
    /// </summary>
    public void RollBack()
    {
        float prob = UnityEngine.Random.Range(0f, 1f);
        if (prob < 0.45f && !isRollBack)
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

    /// <summary>
    /// isfreeze is set only after FeezeIE's 0.5 s delay, so repeated calls within that delay each
    /// start a freeze.
    /// </summary>
    public void TakeDebuf(int id)
    {
        if (!isfreeze)
        {
            StartCoroutine(FeezeIE());
        }
    }

    public void EffectPosion(float damage)
    {
        if (!isPosion)
        {
            StartCoroutine(PosionIE(damage));
        }
    }

    /// <summary>
    /// Walks right for 1.6 s with the sprite mirrored. The double negation of the x scale restores
    /// the original facing.
    /// </summary>
    IEnumerator RollBackIE()
    {
        isRollBack = true;
        debuffs[0].SetActive(true);
        huong = 1;
        SpineAnim.gameObject.transform.localScale = new Vector3(-1f * SpineAnim.gameObject.transform.localScale.x,
            SpineAnim.gameObject.transform.localScale.y, SpineAnim.gameObject.transform.localScale.z);
        yield return new WaitForSeconds(1.6f);
        huong = -1;
        SpineAnim.gameObject.transform.localScale = new Vector3(-1f * SpineAnim.gameObject.transform.localScale.x,
            SpineAnim.gameObject.transform.localScale.y, SpineAnim.gameObject.transform.localScale.z);
        debuffs[0].SetActive(false);
        isRollBack = false;
    }

    /// <summary>
    /// Half speed and half animation speed for 3 s. A freeze that is active at the end keeps speed
    /// at 0 until FeezeIE restores it.
    /// </summary>
    IEnumerator SlowIE()
    {
        debuffs[2].SetActive(true);
        speed = DefaultSpeed * 0.5f;
        SpineAnim.timeScale = SpineTimeScaleDefault * 0.5f;
        SpineAnim.skeleton.SetColor(PlayManager.instance.colorSlow);
        yield return new WaitForSeconds(3f);
        if (!isfreeze)
        {
            speed = DefaultSpeed;
            SpineAnim.timeScale = SpineTimeScaleDefault;
        }
        SpineAnim.Skeleton.SetColor(Color.white);
        debuffs[2].SetActive(false);
    }

    /// <summary>
    /// A 0.5 s delay, then a 6 s freeze with movement, scanning and animation stopped. Defaults are
    /// restored afterwards.
    /// </summary>
    IEnumerator FeezeIE()
    {
        var go = Instantiate(SkillEffect);
        go.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        dongBang.SetActive(true);
        isfreeze = true;
        SpineAnim.timeScale = 0;
        speed = 0;
        yield return new WaitForSeconds(6f);
        isfreeze = false;
        SpineAnim.timeScale = SpineTimeScaleDefault;
        speed = DefaultSpeed;
        dongBang.SetActive(false);
    }

    /// <summary>
    /// Five ticks of damage, one per second, sent as TakenDamage. The counter is reset so the next
    /// poison starts again from zero.
    /// </summary>
    IEnumerator PosionIE(float damage)
    {
        debuffs[1].SetActive(true);
        isPosion = true;
        SpineAnim.skeleton.SetColor(PlayManager.instance.colorPosions);
        do
        {
            yield return new WaitForSeconds(1);
            SendMessage("TakenDamage", damage);
            countPosion++;
        } while (countPosion < 5);

        isPosion = false;
        SpineAnim.skeleton.SetColor(Color.white);
        countPosion = 0;
        debuffs[1].SetActive(false);
    }

    /// <summary>
    /// Immediate damage and a 1 s halt. Defaults are restored unless a freeze is active.
    /// </summary>
    IEnumerator ThunderBoltIE(float damage)
    {
        speed = 0;
        SpineAnim.timeScale = 0;
        SendMessage("TakenDamage", damage);
        yield return new WaitForSeconds(1);
        if (!isfreeze)
        {
            SpineAnim.timeScale = SpineTimeScaleDefault;
            speed = DefaultSpeed;
        }
    }
    /// <summary>
    /// Compounding percentage raise: 5 with 20 becomes 6, then 7.2.
    /// </summary>
    public void BuffStat(float pecent)
    {
        Attack = Attack + Attack * (pecent / 100);
    }
}
