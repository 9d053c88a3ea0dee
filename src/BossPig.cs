/*
 * A horizontally moving boss enemy that advances along x, probes ahead with a line cast on the
 * "Plants" layer and attacks colliders whose tag matches its own. Start launches doMove, which
 * hands control to doFind when something is in range. doFind then starts doSkill or doAttack, and
 * both of those return to doFind, which goes back to doMove when nothing is found. Public methods
 * start timed status coroutines (roll back, slow, freeze, poison, thunder) that share speed,
 * huong, isfreeze and the Spine timeScale. SetHang must run before a freeze, because it creates
 * the dongBang object that FeezeIE shows.
 */
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

public class BossPig : MonoBehaviour {
    [SerializeField]
    SkeletonAnimation SpineAnim;
    [SerializeField]
    Transform debuffPoint;
    [SerializeField]
    float Attack = 5f;
    [SerializeField]
    Transform StartPoint;
    [SerializeField]
    Transform EndPoint;
    [SerializeField]
    Transform EndPointSkill;
    [SerializeField]
    Transform PointEffect;
    [SerializeField]
    Transform PointBossSkill;
    /// <summary>
    /// Each prefab is instantiated once in Start into debuffs. Index 0 is shown during roll back, 1
    /// during poison and 2 during slow, so this list needs at least three entries.
    /// </summary>
    [SerializeField]
    List<GameObject> DebuffPrefab;
    [SerializeField]
    GameObject SkillActiveEffect;
    [SerializeField]
    GameObject SkillEffect;
    [SerializeField]
    GameObject DongBangEffect;
    [SerializeField]
    GameObject AttackEffect;
    [SerializeField]
    GameObject BossSkillEffect;
    [SerializeField]
    GameObject EffectExpoTakenDame;
    int hang = 0;
    bool spotted = false;
    /// <summary>
    /// Start copies this into DefaultSpeed. Slow, freeze and thunder overwrite speed and later
    /// restore it from that copy.
    /// </summary>
    public float speed = 1f;
    public float attackTimeFirst = 1f;
    public float attackTimeSecond = 1f;
    /// <summary>
    /// Multiplies speed in each movement step. At -1 the boss moves toward lower x; RollBackIE sets
    /// it to 1 for a while.
    /// </summary>
    float huong = -1f;
    bool hasSkill = true;
    /// <summary>
    /// Seconds left before hasSkill becomes true again; resetSkill sets it back to 3 each time it
    /// runs out.
    /// </summary>
    float cooldownSkill = 3f;
    GameObject skillAcitve;
    GameObject dongBang;
    bool isfreeze = false;
    float DefaultSpeed;
    float SpineTimeScaleDefault;
    List<GameObject> debuffs;
    bool isRollBack = false;
    float x;
    int countPosion = 0;
    bool isPosion = false;
    /// <summary>
    /// doMove runs synchronously only up to its first yield, so the effect objects below exist
    /// before any movement step uses them.
    /// </summary>
    void Start () {
        StartCoroutine (doMove ());
        skillAcitve = Instantiate (SkillActiveEffect, this.transform);
        skillAcitve.tag = this.tag;
        skillAcitve.SetActive (false);
        DefaultSpeed = speed;
        SpineTimeScaleDefault = SpineAnim.timeScale;
        debuffs = new List<GameObject> ();
        foreach (GameObject go in DebuffPrefab) {
            GameObject debuff = Instantiate (go, this.transform);
            debuff.tag = this.gameObject.tag;
            debuff.transform.position = debuffPoint.position;
            debuffs.Add (debuff);
        }
    }
    IEnumerator doMove () {
        SpineAnim.state.SetAnimation (1, "move", true);
        while (true) {
            yield return new WaitForFixedUpdate ();

            if (!isfreeze) {

                // Example: huong -1, speed 1 and a fixedDeltaTime of 0.02 move the boss 0.02 units
                // toward lower x per physics step.
                x = this.transform.position.x + (huong * speed) * Time.fixedDeltaTime;
                this.transform.position = new Vector3 (x, this.transform.position.y, this.transform.position.z);

                Debug.DrawLine (StartPoint.position, EndPoint.position, Color.red);

                RaycastHit2D hit = Physics2D.Linecast (StartPoint.position, EndPoint.position, 1 << LayerMask.NameToLayer ("Plants"));
                // While the skill is ready, the probe reaches EndPointSkill instead of EndPoint,
                // so the skill can trigger at a different range than the plain attack.
                if (hasSkill) {
                    hit = Physics2D.Linecast (StartPoint.position, EndPointSkill.position, 1 << LayerMask.NameToLayer ("Plants"));
                } else {
                    hit = Physics2D.Linecast (StartPoint.position, EndPoint.position, 1 << LayerMask.NameToLayer ("Plants"));
                }

                // Only a hit whose tag equals the boss's own counts. The loop then ends and doFind
                // takes over, so movement stops until doFind restarts doMove.
                if (hit && hit.collider.tag == this.gameObject.tag) {
                    StartCoroutine (doFind ());

                    break;
                }
                // The cooldown only counts down while the boss is moving and not frozen.
                resetSkill (Time.deltaTime);
            }
        }
    }

    /// <summary>
    /// Waits one physics step and probes again. Both branches break, so each run either starts an
    /// action or restarts doMove.
    /// </summary>
    IEnumerator doFind () {
        while (!spotted) {
            yield return new WaitForFixedUpdate ();
            Debug.DrawLine (StartPoint.position, EndPoint.position, Color.green);

            RaycastHit2D hit = Physics2D.Linecast (StartPoint.position, EndPoint.position, 1 << LayerMask.NameToLayer ("Plants"));
            if (hasSkill) {
                hit = Physics2D.Linecast (StartPoint.position, EndPointSkill.position, 1 << LayerMask.NameToLayer ("Plants"));
            } else {
                hit = Physics2D.Linecast (StartPoint.position, EndPoint.position, 1 << LayerMask.NameToLayer ("Plants"));
            }

            if (hit && hit.collider.tag == this.gameObject.tag) {
                if (hasSkill) {
                    StartCoroutine (doSkill (hit.collider.gameObject));
                } else {
                    StartCoroutine (doAttack ());
                }
                break;
            } else {
                StartCoroutine (doMove ());
                break;
            }
        }
    }
    /// <summary>
    /// Subtracts the elapsed time. Example: at 0.5 seconds left, subtracting 2 gives -1.5, so the
    /// cooldown resets to 3 and the skill is ready.
    /// </summary>
    void resetSkill (float time) {
        cooldownSkill -= time;
        if (cooldownSkill <= 0) {
            cooldownSkill = 3f;
            hasSkill = true;
        }
    }
    /// <summary>
    /// If frozen, nothing is played and control goes straight back to doFind, which retries after
    /// one physics step.
    /// </summary>
    IEnumerator doAttack () {
        if (!isfreeze) {
            SpineAnim.state.SetAnimation (1, "atk", false);
            yield return new WaitForSeconds (attackTimeFirst);
            GameObject Effect = Instantiate (AttackEffect, PointEffect);
            Effect.tag = this.gameObject.tag;
            Effect.GetComponent<ZombieEffectAttack> ().damage = Attack;
            yield return new WaitForSeconds (attackTimeSecond);
            SpineAnim.state.SetAnimation (1, "stand", true);
            StartCoroutine (doFind ());
            // The time spent attacking counts toward the cooldown. With both timings at 1, each
            // attack takes 2 seconds off it.
            resetSkill (attackTimeFirst + attackTimeSecond);
        } else {
            StartCoroutine (doFind ());
        }
    }

    IEnumerator doSkill (GameObject target) {
        if (!isfreeze) {
            // Cleared before the first wait, so probes in the meantime use EndPoint. Only doMove
            // and doAttack tick the cooldown back.
            hasSkill = false;
            SpineAnim.state.SetAnimation (1, "atk2", false);
            yield return new WaitForSeconds (attackTimeFirst);

            GameObject Effect = Instantiate (BossSkillEffect, PointBossSkill);
            Effect.tag = this.gameObject.tag;

            // The three extra effects spawn only if the hit object still exists after the first
            // wait.
            if (target != null) {
                int i = 0;
                while (i < 3) {
                    yield return new WaitForSeconds (0.4f);
                    // Integer Random.Range excludes its upper bound, so the index is 0 to 15.
                    Transform trans = PlayManager.instance.getListOdat (Random.Range (0, 16)).transform;
                    CreateEffectLine (trans);
                    i++;
                }
            }
            yield return new WaitForSeconds (attackTimeSecond);
            SpineAnim.state.SetAnimation (1, "stand", true);
            StartCoroutine (doFind ());
        } else {
            StartCoroutine (doFind ());
        }
    }
    void CreateEffectLine (Transform pos) {
        GameObject effect = Instantiate (EffectExpoTakenDame, pos);
        effect.tag = this.gameObject.tag;
        effect.SetActive (true);
    }
    /// <summary>
    /// Example: hang 2 sets the canvas to order 11 and the mesh to 10, and dongBang then gets 11.
    /// Other values leave the orders as they are.
    /// </summary>
    public void SetHang (int hang) {
        this.hang = hang;
        switch (hang) {
            case 1:
                GetComponentInChildren<Canvas> ().sortingOrder = 6;
                SpineAnim.gameObject.GetComponent<MeshRenderer> ().sortingOrder = 5;
                break;
            case 2:
                GetComponentInChildren<Canvas> ().sortingOrder = 11;
                SpineAnim.gameObject.GetComponent<MeshRenderer> ().sortingOrder = 10;
                break;
            case 3:
                GetComponentInChildren<Canvas> ().sortingOrder = 16;
                SpineAnim.gameObject.GetComponent<MeshRenderer> ().sortingOrder = 15;
                break;
            case 4:
                GetComponentInChildren<Canvas> ().sortingOrder = 21;
                SpineAnim.gameObject.GetComponent<MeshRenderer> ().sortingOrder = 20;
                break;
            default:
                break;

        }
        // Created here rather than in Start, so FeezeIE depends on SetHang having been called.
        dongBang = Instantiate (DongBangEffect, this.transform);
        dongBang.GetComponent<SpriteRenderer> ().sortingOrder = SpineAnim.gameObject.GetComponent<MeshRenderer> ().sortingOrder + 1;
        dongBang.SetActive (false);
    }
    void OnTriggerEnter2D (Collider2D target) {
        // This compares against the exact tag string "GameFinsih".
        if (target.tag == "GameFinsih") {
            PlayManager.instance.RemoveHead (this.gameObject);
        }
        if (target.tag == "ItemSkill") {
            activeTaget ();
        }
    }
    void OnTriggerExit2D (Collider2D target) {
        if (target.tag == "ItemSkill") {
            // An empty string clears the current skill target that activeTaget set on entry.
            PlayManager.instance.SetCurrentTagetSkill (string.Empty);
        }
    }
    void activeTaget () {
        PlayManager.instance.SetCurrentTagetSkill (this.gameObject.tag);
    }
    public void RollBack () {
        // Float Random.Range gives a value in [0, 1], so roughly 45% of calls start a roll back.
        // isRollBack blocks overlapping ones.
        float randomValue = Random.Range (0f, 1f);
        if (randomValue < 0.45f && !isRollBack) {
            StartCoroutine (RollBackIE ());
        }
    }
    public void Slow () {
        StartCoroutine (SlowIE ());
    }
    public void ShowEffect (bool check) {
        skillAcitve.SetActive (check);
    }
    public void ThunderBoild (float damage) {
        StartCoroutine (ThunderBoltIE (damage));
    }
    public void TakeDebuf (int id) {
        if (!isfreeze) {
            StartCoroutine (FeezeIE ());
        }
    }
    public void EffectPosion (float damage) {
        if (!isPosion) {
            StartCoroutine (PosionIE (damage));
        }
    }
    /// <summary>
    /// Turns the boss toward higher x for 1.6 seconds and mirrors the sprite by negating scale x,
    /// then undoes both. With speed 1 and no freeze it moves back 1.6 units.
    /// </summary>
    IEnumerator RollBackIE () {
        isRollBack = true;
        debuffs[0].SetActive (true);
        huong = 1;
        SpineAnim.gameObject.transform.localScale = new Vector3 (-1f * SpineAnim.gameObject.transform.localScale.x, SpineAnim.gameObject.transform.localScale.y, SpineAnim.gameObject.transform.localScale.z);
        yield return new WaitForSeconds (1.6f);
        huong = -1f;
        SpineAnim.gameObject.transform.localScale = new Vector3 (-1f * SpineAnim.gameObject.transform.localScale.x, SpineAnim.gameObject.transform.localScale.y, SpineAnim.gameObject.transform.localScale.z);
        debuffs[0].SetActive (false);
        isRollBack = false;

    }
    /// <summary>
    /// Halves movement and animation speed for 3 seconds. If a freeze is active at the end, its own
    /// restore is left to handle speed; the colour and icon reset anyway.
    /// </summary>
    IEnumerator SlowIE () {
        debuffs[2].SetActive (true);
        speed = DefaultSpeed * 0.5f;
        SpineAnim.timeScale = SpineTimeScaleDefault * 0.5f;
        SpineAnim.skeleton.SetColor (PlayManager.instance.colorSlow);
        yield return new WaitForSeconds (3f);
        if (!isfreeze) {
            speed = DefaultSpeed;
            SpineAnim.timeScale = SpineTimeScaleDefault;
        }
        SpineAnim.Skeleton.SetColor (Color.white);
        debuffs[2].SetActive (false);
    }
    /// <summary>
    /// The freeze starts 0.5 seconds after the effect spawns, then halts movement, animation and
    /// doMove's stepping for 6 seconds.
    /// </summary>
    IEnumerator FeezeIE () {
        GameObject go = Instantiate (SkillEffect);
        go.SetActive (true);
        yield return new WaitForSeconds (0.5f);
        dongBang.SetActive (true);
        isfreeze = true;
        SpineAnim.timeScale = 0f;
        speed = 0f;
        yield return new WaitForSeconds (6f);
        isfreeze = false;
        SpineAnim.timeScale = SpineTimeScaleDefault;
        speed = DefaultSpeed;
        dongBang.SetActive (false);

    }
    /// <summary>
    /// Deals damage through a "TakenDamage" message once per second, five times in total. The
    /// counter is reset afterward so later poisons also run five ticks.
    /// </summary>
    IEnumerator PosionIE (float damage) {
        debuffs[1].SetActive (true);
        isPosion = true;
        SpineAnim.skeleton.SetColor (PlayManager.instance.colorPosions);
        do {
            yield return new WaitForSeconds (1f);
            SendMessage ("TakenDamage", damage);
            countPosion++;
        } while (countPosion < 5);
        isPosion = false;
        SpineAnim.skeleton.SetColor (Color.white);
        countPosion = 0;
        debuffs[1].SetActive (false);

    }

    /// <summary>
    /// Stops the boss for 1 second after the damage message. The defaults are restored unless a
    /// freeze is active.
    /// </summary>
    IEnumerator ThunderBoltIE (float damage) {
        speed = 0;
        SpineAnim.timeScale = 0;
        SendMessage ("TakenDamage", damage);
        yield return new WaitForSeconds (1f);
        if (!isfreeze) {
            SpineAnim.timeScale = SpineTimeScaleDefault;
            speed = DefaultSpeed;
        }
    }
    /// <summary>
    /// Example: Attack 5 and pecent 20 give 5 + 5 × 0.2 = 6. Repeated buffs compound.
    /// </summary>
    public void BuffStat (float pecent) {
        Attack = Attack + Attack * (pecent / 100);
    }
}
