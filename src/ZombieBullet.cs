/*
 * A projectile that waits for a target, flies toward it along the camera's x axis, plays a hit
 * animation, spawns an impact effect and then destroys itself. Update steps through the integer
 * states 0 to 4. States 2 and 3 each last a single frame, and state 4 only waits for the
 * destruction.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZombieBullet : MonoBehaviour
{
    [SerializeField]

    private GameObject spriteBullet;
    [SerializeField]
    private GameObject EffectSkill;
    public GameObject target;

    private int state = 0;
    [SerializeField]
    private float maxSpeed = 1;
    [SerializeField]
    private float speed = 1;
    private int huong = -1;
    private bool rotating = true;

    // Use this for initialization
    void Start()
    {
    }

    public void Init(string tag, float damage)
    {
        gameObject.tag = tag;
    }

    // Update is called once per frame
    void Update()
    {
        if (state == 0)
        {
            if (target != null)
            {
                state = 1;
            }
        }
        else if (state == 1)
        {
            // With huong at -1 the bullet moves toward the camera's left. Flight ends once the
            // bullet is less than 0.5 units to the right of the target in world x, or once the
            // target is gone.
            float step = huong * speed * Time.deltaTime;
            transform.Translate(step, 0, 0, Camera.main.transform);
            if (target == null || transform.position.x - target.transform.position.x < 0.5f)
            {
                state = 2;
            }
        }
        else if (state == 2)
        {
            if (target != null)
            {
                transform.position = target.transform.position;
            }
            spriteBullet.GetComponent<Animator>().SetBool("hit", true);
            state = 3;
        }
        else if (state == 3)
        {
          
            StartCoroutine(createEffect(0.5f));
            state = 4;
        }
    }

    /// <summary>
    /// Setting a target moves the bullet from state 0 into flight on the next Update.
    /// </summary>
    public void SetTarget(GameObject _target)
    {
        target = _target;
        gameObject.tag = tag;
    }

    /// <summary>
    /// After the delay, the effect appears at the bullet's x and y with z set to 0 and takes the
    /// bullet's tag. The bullet is destroyed 0.1 s later.
    /// </summary>
    IEnumerator createEffect(float delay)
    {
        yield return new WaitForSeconds(delay);
        GameObject go = Instantiate(EffectSkill);
        go.transform.position = new Vector3(transform.position.x, transform.position.y, 0);
        go.tag = gameObject.tag;
        go.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        Destroy(gameObject);
    }
}
