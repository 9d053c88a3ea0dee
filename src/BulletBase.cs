/*
 * Moves a defender's projectile and applies an on-hit effect chosen by id when it touches a
 * collider that shares its lane tag. Start sets straight flight (state 1) and records the base
 * speed. Update either slides the bullet along a fixed direction or, in state 2, homes on
 * targetObj and asks PlayManager for the next target once it passes the current one. Hits reach
 * enemies through SendMessage calls such as TakenDamage, Slow and RollBack, and every hit spawns
 * the effect prefab tagged with the bullet's lane. setHang gives the sprite the sorting order for
 * its lane.
 */
using UnityEngine;

public class BulletBase : MonoBehaviour {

    [SerializeField]
    private GameObject effect;

	[HideInInspector]public float speed = 0.5f;
    [HideInInspector]public float damage = 2; // dữ liệu
    [HideInInspector]public GameObject targetObj; //vị trí mục tiêu
    public int id;
    [HideInInspector]public float DefaultSpeed= 0;
    /// <summary>
    /// Start always resets this to 1; only an id 7 hit switches it to 2, the homing mode.
    /// </summary>
    [HideInInspector]public int  state = 0; //phân loại đạn đường bay 1.theo hướng 2. từng mục tiêu
    /// <summary>
    /// Hits counted so far for ids 4 and 7, which destroy the bullet on the third hit.
    /// </summary>
    private int Count =0; // đạn bắn nhiều mục tiêu đếm không ngừng bắn
    //ID 1 để đon 2. plamt 2 3. 5 4. 7 5.3

    //hướng bay
    private Vector2 huong = new Vector2(1, 0);
	void Start () {
        state = 1;
        // Captured once here, so each id 7 hit sets speed to twice this base instead of doubling
        // again: 0.5 becomes 1.0 and stays 1.0 after later hits.
        DefaultSpeed = speed;
    }
	
	// Update is called once per frame
	void Update () {
        //di chuyển đường bay hướng
        switch (state)
        {
            case 1:
                // huong is (1, 0), so a straight bullet travels right along local x at speed units
                // per second.
                transform.Translate(huong * speed * Time.deltaTime);
                break;
            case 2:
                if (targetObj != null)
                {
                    // Copying the target's tag lets a homing bullet hit an enemy in another lane,
                    // since hits only count on matching tags.
                    gameObject.tag = targetObj.tag;
                    // đường bay tính với vị trí target
                    Vector3 destination = new Vector3(targetObj.transform.position.x, targetObj.transform.position.y + 0.5f, 0);
                    float step = speed * Time.deltaTime;
                    transform.position = Vector3.MoveTowards(transform.position, destination, step);
                    // Once the bullet reaches or passes the target's x it retargets; a null result
                    // drops it back to straight flight on the next frame.
                    if (transform.position.x >= targetObj.transform.position.x)
                    {
                        targetObj = PlayManager.instance.findNextTarget(targetObj);
                    }
                }
                else
                {
                    state = 1;
                }
                break;
        }
	}
    [HideInInspector]public int Hang = 1; // hàng hiện tại
    public void setHang(int hang)
    {
        this.Hang = hang;
        switch (hang)
        {
            case 1:
                // Lane n gives order 5n+2 (7, 12, 17, 22): one above that lane's enemy health
                // canvas and one below its hit effects. Other values leave the order unchanged.
                GetComponentInChildren<SpriteRenderer>().sortingOrder = 7;

                break;
            case 2:
                GetComponentInChildren<SpriteRenderer>().sortingOrder = 12;

                break;
            case 3:
                GetComponentInChildren<SpriteRenderer>().sortingOrder = 17;

                break;
            case 4:
                GetComponentInChildren<SpriteRenderer>().sortingOrder = 22;

                break;

        }
    }

    //check đụng vào zombie

    void OnTriggerEnter2D(Collider2D target)
    {
        // Only colliders whose tag equals the bullet's lane tag count as hits.
        if (target.gameObject.tag == gameObject.tag)
        {
            switch (id)
            {
                //đạn 3
                case 3:
                    // Heals the parent PlantBase by half the damage, truncated to an int: damage 2
                    // heals 1. GetComponentInParent needs the bullet to still be under its plant.
                    GetComponentInParent<PlantBase>().increateHp((int)(damage * 0.5f), 0.8f);
                    // Destroy takes effect at the end of the frame, so the message and effect
                    // below still run.
                    Destroy(gameObject);
                    target.gameObject.SendMessage("TakenDamage", damage);
                    createEffect();

                    break;
                //đạn 4
                case 4:
                    // Pierces: the bullet survives its first two hits and is removed on the third.
                    Count++;
                    target.gameObject.SendMessage("TakenDamage", damage);
                    if (Count >= 3)
                    {
                        Destroy(gameObject);
                    }
                    createEffect();
                    break;
                //đạn 5
                case 5:
                    Destroy(gameObject);
                    target.gameObject.SendMessage("TakenDamage", damage);
                    target.gameObject.SendMessage("RollBack");
                    createEffect();
                    break;
                //đạn 6
                case 6:
                    Destroy(gameObject);
                    target.gameObject.SendMessage("TakenDamage", damage);
                    target.gameObject.SendMessage("Slow");
                    createEffect();
                    break;
                //đạn 7
                case 7:
                    Count++;
                    target.gameObject.SendMessage("TakenDamage", damage);
                    // The next target is looked up from the bullet itself. Detaching the bullet
                    // lets it move in world space on its own.
                    targetObj = PlayManager.instance.findNextTarget(this.gameObject);
                    this.transform.SetParent(null);
                    speed = DefaultSpeed * 2;
                    //đổi state sang di chuyển theo target
                    state = 2;
                    if (Count >= 3)
                    {
                        Destroy(gameObject);
                    }
                    createEffect();
                    break;
                case 8:
                    Destroy(gameObject);
                    target.gameObject.SendMessage("TakenDamage", damage);
                    // PlayManager receives both the bullet and the enemy to start the poison
                    // effect.
                    PlayManager.instance.CreateEffectPosion(gameObject, target.gameObject);
                    createEffect();
                    break;
                case 9:
                    Destroy(gameObject);
                    // Damage goes through ThunderBoild, which also stuns, instead of TakenDamage.
                    target.gameObject.SendMessage("ThunderBoild", damage);
                    createEffect();
                    PlayManager.instance.CreateEffectDamage(gameObject, target.gameObject);
                    break;
                //các đạn khác như mèo, thỏ, chó, cáo
                default:
                    Destroy(gameObject);
                    // RequireReceiver makes Unity log an error if the target has no TakenDamage
                    // method.
                    target.gameObject.SendMessage("TakenDamage", damage, SendMessageOptions.RequireReceiver);
                    createEffect();
                    break;
            }
        }
        // This check is separate from the lane check, so a bullet that reaches the finish trigger
        // is removed whatever its tag.
        if (target.gameObject.tag == "GameFinsih")
        {
            Destroy(gameObject);
        }
    }

    //tạo hiệu ứng đạn
    private void createEffect()
    {
        // Spawned without a parent at the bullet's x and y with z 0, and tagged with the lane that
        // EffectDestroy reads in Start to choose the sorting order.
        GameObject go = Instantiate(effect);
        go.transform.position = new Vector3(transform.position.x, transform.position.y, 0);
        go.tag = gameObject.tag;
        go.SetActive(true);
    }

}
