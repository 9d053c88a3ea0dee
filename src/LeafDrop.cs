/*
 * A collectible pickup that drops into place and waits to be tapped. Its type decides the start
 * and stop points: type 0 falls from the top at a random x into its row's height band, type 1
 * falls onto its parent, and types 2 to 4 fall 0.6 units from where they spawned. If it is not
 * tapped, it is destroyed ten seconds after landing; a tap gives player experience and hands the
 * object to PlayManager according to its type.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LeafDrop : MonoBehaviour
{
    /// <summary>
    /// Selects both the drop rule in Start and the PlayManager call in TouchLeftIE; with values
    /// outside 0 to 4 the pickup never starts a drop.
    /// </summary>
    public int type;
    /// <summary>
    /// Read only for type 4, where it is passed to PlayManager.updateItem.
    /// </summary>
    public int id;
    private float maxYTarget;
    private float minYTarget;
    private float xtarget;
    private float ytarget;
    /// <summary>
    /// Units per second; multiplied by huong (-1) so the pickup moves downward.
    /// </summary>
    private float speed = 0.7f;
    private int huong = -1;

    // Start is called before the first frame update
    void Start()
    {
       
        switch (type)
        {
            case 0:
                // Sorting orders 9, 14, 19 and 24 sit just above the plant orders 5, 10, 15 and 20
                // that PlantBase.setHang gives the same rows. An unlisted tag keeps the prefab's
                // order and, for type 0, leaves both y bounds at 0.
                switch (transform.tag)
                {
                    case "Hang1":
                        GetComponentInChildren<SpriteRenderer>().sortingOrder = 9;
                        minYTarget = 0.6f;
                        maxYTarget = 1.2f;
                        break;
                    case "Hang2":
                        GetComponentInChildren<SpriteRenderer>().sortingOrder = 14;
                        minYTarget = 0.45f;
                        maxYTarget = 0.15f;
                        break;
                    case "Hang3":
                        GetComponentInChildren<SpriteRenderer>().sortingOrder = 19;
                        minYTarget = -0.9f;
                        maxYTarget = -0.5f;
                        break;
                    case "Hang4":
                        GetComponentInChildren<SpriteRenderer>().sortingOrder = 24;
                        minYTarget = -1.5f;
                        maxYTarget = -1.1f;
                        break;
                }
                xtarget = Random.Range(0f, 4f);
                // Type 0 ignores its spawn position and restarts at y 2.7, so it always falls from
                // the same height.
                transform.position = new Vector3(xtarget, 2.7f, transform.position.z);
                ytarget = Random.Range(minYTarget, maxYTarget);
                StartCoroutine(drop());
                break;
            case 1:
                switch (transform.tag)
                {
                    case "Hang1":
                        GetComponentInChildren<SpriteRenderer>().sortingOrder = 9;
                        break;
                    case "Hang2":
                        GetComponentInChildren<SpriteRenderer>().sortingOrder = 14;
                        break;
                    case "Hang3":
                        GetComponentInChildren<SpriteRenderer>().sortingOrder = 19;
                        break;
                    case "Hang4":
                        GetComponentInChildren<SpriteRenderer>().sortingOrder = 24;
                        break;
                }
                // Type 1 lands at its parent's y, within half a unit either side of the parent's
                // x, starting 0.8 above it; this needs a parent transform.
                xtarget = transform.parent.position.x + Random.Range(-0.5f, 0.5f);
                ytarget = transform.parent.position.y;
                transform.position = new Vector3(xtarget, ytarget + 0.8f, transform.position.z);
                StartCoroutine(drop());
                break;
            case 2:
                switch (transform.tag)
                {
                    case "Hang1":
                        GetComponentInChildren<SpriteRenderer>().sortingOrder = 9;
                        break;
                    case "Hang2":
                        GetComponentInChildren<SpriteRenderer>().sortingOrder = 14;
                        break;
                    case "Hang3":
                        GetComponentInChildren<SpriteRenderer>().sortingOrder = 19;
                        break;
                    case "Hang4":
                        GetComponentInChildren<SpriteRenderer>().sortingOrder = 24;
                        break;
                }
                // Types 2 to 4 keep their spawn position and fall 0.6 units.
                ytarget = transform.position.y - 0.6f;
                StartCoroutine(drop());
                break;
            case 3:
                switch (transform.tag)
                {
                    case "Hang1":
                        GetComponentInChildren<SpriteRenderer>().sortingOrder = 9;
                        break;
                    case "Hang2":
                        GetComponentInChildren<SpriteRenderer>().sortingOrder = 14;
                        break;
                    case "Hang3":
                        GetComponentInChildren<SpriteRenderer>().sortingOrder = 19;
                        break;
                    case "Hang4":
                        GetComponentInChildren<SpriteRenderer>().sortingOrder = 24;
                        break;
                }
                ytarget = transform.position.y - 0.6f;
                StartCoroutine(drop());
                break;
            case 4:
                switch (transform.tag)
                {
                    case "Hang1":
                        GetComponentInChildren<SpriteRenderer>().sortingOrder = 9;
                        break;
                    case "Hang2":
                        GetComponentInChildren<SpriteRenderer>().sortingOrder = 14;
                        break;
                    case "Hang3":
                        GetComponentInChildren<SpriteRenderer>().sortingOrder = 19;
                        break;
                    case "Hang4":
                        GetComponentInChildren<SpriteRenderer>().sortingOrder = 24;
                        break;
                }
                ytarget = transform.position.y - 0.6f;
                StartCoroutine(drop());
                break;
        }
    }

    private IEnumerator drop()
    {
        // A short pause before falling. Each later step runs on the physics tick, so the distance
        // per step is speed times Time.fixedDeltaTime.
        yield return new WaitForSeconds(0.3f);
        while (true)
        {
            yield return new WaitForFixedUpdate();
            // Example: with a 0.02 s fixed step, each step moves 0.7 × 0.02 = 0.014 down, so a 0.6
            // fall takes about 43 steps, or roughly 0.86 s.
            float yDelta = transform.position.y + huong * speed * Time.fixedDeltaTime;           
            transform.position = new Vector3(transform.position.x, yDelta, transform.position.z);
            // Uses <= because steps rarely land exactly on ytarget, so the pickup can come to rest
            // slightly below it.
            if(transform.position.y <= ytarget)
            {
                StartCoroutine(Hiden());
                break;
            }
        }
    }

    private IEnumerator Hiden()
    {
        // The ten-second lifetime starts when the pickup lands, not when it spawns.
        yield return new WaitForSeconds(10f);
        Destroy(gameObject);
    }

    void OnMouseDown()
    {
        // OnMouseDown needs a collider on this object; each tap starts its own TouchLeftIE.
        StartCoroutine(TouchLeftIE());
    }


    IEnumerator TouchLeftIE()
    {
        GetComponent<Animator>().SetTrigger("touch");
        yield return new WaitForSeconds(0.3f);
        // The reward comes 0.3 s after the touch trigger, so the animation plays first.
        PlayManager.instance.increatePlayerExp(1);
        switch (type)
        {
            case 0:
            case 1:
                // Types 0 and 1 are both handled as leaves; the object itself is passed so
                // PlayManager can act on it.
                PlayManager.instance.updateLeft(gameObject);
                break;
            case 2:
                PlayManager.instance.updateGold(gameObject);
                break;
            case 3:
                PlayManager.instance.updateRuby(gameObject);
                break;
            case 4:
                PlayManager.instance.updateItem(gameObject, id);
                break;
            default:
                break;
        }
    }
}
