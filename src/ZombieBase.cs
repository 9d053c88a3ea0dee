/*
 * Drives one enemy: it walks left each physics step, checks a line segment for defenders on the
 * Plants layer, plays attack cycles, tracks health and takes timed debuffs. Movement and combat
 * form a chain of coroutines, doMove to doFind to doAttack and back to doFind. Each link starts
 * the next and then ends, so only one runs at a time. All debuffs share speed, the Spine time
 * scale and the skeleton colour, and each restores the defaults captured in Start when it ends;
 * a slow or stun that ends during a freeze leaves speed and time scale to the freeze.
 * SetHang must run before any freeze, because it creates the freeze sprite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using UnityEngine.UI;


public class ZombieBase : MonoBehaviour
{

    /// <summary>
    /// Current health, filled from MaxHP in Start; the progress bar shows hp / MaxHP.
    /// </summary>
    private float hp;
    [SerializeField]
    private float MaxHP = 200;
    [SerializeField]
    private float Attack = 5;

    // hiệu ứng skeleton zombies move attack death cái inity
    [SerializeField]
    private SkeletonAnimation SpineAnim;
    [SerializeField]
    private GameObject debuffPoint;
    [SerializeField]
    private List<GameObject> DebuffPrefab;

    // check target trước rai cast
    [SerializeField]
    private Transform StartPoint;
    [SerializeField]
    private Transform EndPoint;

    // effect
    [SerializeField]
    private GameObject DongBangEffect;
    [SerializeField]
    private GameObject AttackEffect;
    [SerializeField]
    private GameObject SkillActiveEffect;
    [SerializeField]
    private GameObject SkillEffect;
    [SerializeField]
    private Transform PointEffect;

    /// <summary>
    /// World units per second; debuffs overwrite it and later restore DefaultSpeed.
    /// </summary>
    public float speed = 1f; // tốc độ di chuyển
    public float attackTimeFirst = 1; // thời gian tấn công lần đầu
    public float attackTimeSecond = 1; // thời gian tấn công lần 2
    /// <summary>
    /// -1 moves toward smaller x; RollBackIE sets 1 while it runs.
    /// </summary>
    float huong = -1; // hướng đi của zombie

    // UI progress bar 
    [SerializeField]
    private Image ProgressBar;
    [SerializeField]
    private GameObject canvas;
    [SerializeField]
    private GameObject txtDamage;
    [SerializeField]
    private int hang;

    private bool spotted = false;
    private GameObject skillAcitve;

    private GameObject dongBang;
    private bool isfreeze = false;
    float DefaultSpeed;
    float SpineTimeScaleDefault;

    /// <summary>
    /// Instances of DebuffPrefab in list order. Index 0 is the push-back marker, 1 is poison and 2
    /// is slow, so the prefab list needs at least three entries in that order.
    /// </summary>
    private List<GameObject> debuffs;
    private bool isRollBack = false;

    float x;

    int countPosion = 0;
    bool isPosion;
    void Start()
    {
        StartCoroutine(doMove());
        hp = MaxHP;
        skillAcitve = Instantiate(SkillActiveEffect, transform);
        skillAcitve.tag = tag;
        skillAcitve.SetActive(false);
        DefaultSpeed = speed;
        SpineTimeScaleDefault = SpineAnim.timeScale;
        debuffs = new List<GameObject>();
        foreach (GameObject prefab in DebuffPrefab)
        {
            // Each marker becomes a child placed at debuffPoint and tagged with the lane, so its
            // effects sort with this enemy.
            GameObject go = Instantiate(prefab, transform);
            go.tag = gameObject.tag;
            go.transform.position = debuffPoint.transform.position;
            debuffs.Add(go);
        }

    }

    // nhận di chuyển zombies
    IEnumerator doMove()
    {
        SpineAnim.state.SetAnimation(1, "move", true);
        while (true)
        {
            yield return new WaitForFixedUpdate();
            if (isfreeze)
            {
            }
            else
            {
                // At speed 1 and a 0.02 s fixed step, the enemy moves 0.02 units left per step.
                float newX = transform.position.x + huong * speed * Time.fixedDeltaTime;
                transform.position = new Vector3(newX, transform.position.y, transform.position.z);
                Debug.DrawLine(StartPoint.position, EndPoint.position, Color.red);
                RaycastHit2D hit = Physics2D.Linecast(StartPoint.position, EndPoint.position, 1 << LayerMask.NameToLayer("Plants"));
                // A hit counts only for a defender with the same lane tag. Finding one hands
                // control to doFind and ends this loop.
                if (hit && hit.collider.tag == this.gameObject.tag)
                {
                    StartCoroutine(doFind());
                    break;
                }
            }

        }
    }

    // raycast kiểm tra xem để attack
    IEnumerator doFind()
    {
        // Both branches break, so each call checks once after one physics step and then passes
        // control on.
        while (!spotted)
        {
            yield return new WaitForFixedUpdate();
            Debug.DrawLine(StartPoint.position, EndPoint.position, Color.green);
            RaycastHit2D hit = Physics2D.Linecast(StartPoint.position, EndPoint.position, 1 << LayerMask.NameToLayer("Plants"));
            // As in doMove, only a defender with the same lane tag keeps the attack going.
            if (hit && hit.collider.tag == this.gameObject.tag)
            {
                StartCoroutine(doAttack());
                break;
            }
            else
            {
                StartCoroutine(doMove());
                break;
            }
        }
    }

    // nhận attack zombies
    IEnumerator doAttack()
    {
        if (isfreeze)
        {
            StartCoroutine(doFind());
        }
        else
        {
            // One attack waits attackTimeFirst before the hit effect spawns and attackTimeSecond
            // after it, 2 s in total with the defaults.
            SpineAnim.state.SetAnimation(1, "atk", false);
            yield return new WaitForSeconds(attackTimeFirst);
            GameObject go = Instantiate(AttackEffect, PointEffect);
            go.tag = gameObject.tag;
            // The spawned effect carries the current Attack, so a BuffStat before this moment
            // raises the hit.
            go.GetComponent<ZombieEffectAttack>().damage = Attack;
            yield return new WaitForSeconds(attackTimeSecond);
            SpineAnim.state.SetAnimation(1, "stand", true);
            StartCoroutine(doFind());
        }
    }

    // thiết lập hàng
    public void SetHang(int hang)
    {
        this.hang = hang;
        switch (hang)
        {
            // Lane n puts the body at order 5n and the health canvas at 5n+1; lane 2 gives 10 and
            // 11.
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
        // Each call adds another freeze sprite, drawn one order above the body.
        dongBang = Instantiate(DongBangEffect, transform);
        dongBang.GetComponent<SpriteRenderer>().sortingOrder = SpineAnim.gameObject.GetComponent<MeshRenderer>().sortingOrder + 1;
        dongBang.SetActive(false);

    }

    // nhận damage
    public void TakenDamage(float damage)
    {
        // At zero or below, health is clamped and PlayManager is asked to remove the enemy; the
        // killing hit shows no damage text.
        hp = hp - damage;
        if (hp <= 0)
        {
            hp = 0;
            PlayManager.instance.killZombies(this.gameObject);

        }
        else
        {
            //text damage
            GameObject go = Instantiate(txtDamage, canvas.transform);
            // Damage 2 shows "-2"; damage 2.5 shows "-2.5".
            go.GetComponentInChildren<Text>().text = "-" + damage;
            go.SetActive(true);
        }
        // For example, 150 of 200 health fills the bar to 0.75.
        ProgressBar.fillAmount = hp / MaxHP;
    }

    // debbuff nhận lùi về đường cũ
    public void RollBack()
    {
        // Random.Range with floats returns a value in [0, 1], so roughly 45% of calls push back.
        // Calls during an active push-back are ignored.
        float randomValue = Random.Range(0, 1f);
        if (randomValue < 0.45f)
        {
            if (!isRollBack)
            {
                StartCoroutine(RollBackIE());
            }
        }
    }

    // debbuff nhận làm chậm tốc độ thiết lập tạo player je debuff làm chậm tốc dộ zombis
    public void Slow()
    {
        // No guard: each call starts its own 3 s timer, and whichever ends first restores full
        // speed (left to a freeze that still holds) and colour.
        StartCoroutine(SlowIE());
    }

    // hiện xem skill hỗ trợ
    public void ShowEffect(bool check)
    {
        skillAcitve.SetActive(check);
    }

    // debuff nhận hiệu ứng sát thương
    public void EffectDamage(float damage)
    {
        TakenDamage(damage);
    }
    public void ThunderBoild(float damage)
    {
        StartCoroutine(ThunderBoildIE(damage));
    }
    /// <summary>
    /// các skill debuff
    /// </summary>
    public void TakeDebuf(int id)
    {
        // The id is not used, so every call freezes. isfreeze turns true only after Feeze's 0.5 s
        // delay, so two calls within that window both start a freeze.
        if (!isfreeze)
        {
            StartCoroutine(Feeze());
        }
    }
    public void EffectPosion(float damage)
    {
        if (!isPosion)
        {
            StartCoroutine(PosionIE(damage));
        }

    }

    IEnumerator RollBackIE()
    {
        isRollBack = true;
        debuffs[0].SetActive(true);
        huong = 1;
        // Negating scale x mirrors the sprite to face the new direction, and the second negation
        // restores it. At speed 1 the enemy walks back about 1.6 units.
        SpineAnim.gameObject.transform.localScale = new Vector3(-1f * SpineAnim.gameObject.transform.localScale.x, SpineAnim.gameObject.transform.localScale.y, SpineAnim.gameObject.transform.localScale.z);
        yield return new WaitForSeconds(1.6f);
        huong = -1;
        SpineAnim.gameObject.transform.localScale = new Vector3(-1f * SpineAnim.gameObject.transform.localScale.x, SpineAnim.gameObject.transform.localScale.y, SpineAnim.gameObject.transform.localScale.z);
        debuffs[0].SetActive(false);
        isRollBack = false;
    }
    IEnumerator SlowIE()
    {
        debuffs[2].SetActive(true);
        // Halves both movement and animation: speed 1 becomes 0.5 for 3 s.
        speed = DefaultSpeed * 0.5f;
        SpineAnim.timeScale = SpineTimeScaleDefault * 0.5f;
        SpineAnim.skeleton.SetColor(PlayManager.instance.colorSlow);
        yield return new WaitForSeconds(3);
        if (!isfreeze)
        {
            speed = DefaultSpeed;
            SpineAnim.timeScale = SpineTimeScaleDefault;
        }
        SpineAnim.Skeleton.SetColor(Color.white);
        debuffs[2].SetActive(false);
    }


    //check game finish .. trigger zombie 
    void OnTriggerEnter2D(Collider2D target)
    {
        if (target.tag == "GameFinsih")
        {
            // Reaching the finish trigger hands the enemy to PlayManager.RemoveHead.
            PlayManager.instance.RemoveHead(gameObject);

        }
        if (target.tag == "ItemSkill")
        {
            // Overlapping a skill item reports this enemy's lane tag as the current skill target;
            // leaving the item clears the target with an empty string.
            activeTaget();
        }
    }
    void OnTriggerExit2D(Collider2D target)
    {
        if (target.tag == "ItemSkill")
        {
            PlayManager.instance.SetCurrentTagetSkill(string.Empty);
        }
    }

    // check hover
    private void activeTaget()
    {

        PlayManager.instance.SetCurrentTagetSkill(this.gameObject.tag);
    }

    IEnumerator Feeze()
    {

        GameObject go = Instantiate(SkillEffect);
        go.SetActive(true);
        // The freeze takes hold after 0.5 s and lasts 6 s, stopping both movement and animation.
        yield return new WaitForSeconds(.5f);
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



    // chết độc
    IEnumerator PosionIE(float damage)
    {
        debuffs[1].SetActive(true);

        // hs màu
        isPosion = true;
        SpineAnim.skeleton.SetColor(PlayManager.instance.colorPosions);
        // Five ticks one second apart: damage 3 deals 15 over 5 s, and any tick can kill through
        // TakenDamage.
        do
        {
            yield return new WaitForSeconds(1f);
            TakenDamage(damage);
            countPosion++;
        }
        while (countPosion < 5);
        isPosion = false;
        // hs màu
        SpineAnim.skeleton.SetColor(Color.white);
        countPosion = 0;
        debuffs[1].SetActive(false);
    }
    // điện giật 
    IEnumerator ThunderBoildIE(float damage)
    {
        // Stuns for 1 s and applies the damage at once.
        speed = 0;
        SpineAnim.timeScale = 0;
        TakenDamage(damage);
        yield return new WaitForSeconds(1);
        if (!isfreeze)
        {
            SpineAnim.timeScale = SpineTimeScaleDefault;
            speed = DefaultSpeed;
        }
    }
    
    public void BuffStat(float pecent)
    {
        // Percent change: Attack 5 with pecent 20 becomes 5 + 5 × 0.2 = 6. StatBuff calls this
        // through SendMessage.
        Attack = Attack + Attack * (pecent / 100);
    }
}
