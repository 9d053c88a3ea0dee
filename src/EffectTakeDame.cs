/*
 * Applies a hit effect to whatever enters this trigger, picking the message by the serialized type
 * and spawning SubEffect at the hit object's position.
 */
using UnityEngine;

public class EffectTakeDame : MonoBehaviour {

    private void Start()
    {

    }
    [SerializeField] private int type;
    public float damage = 10f;
    [SerializeField] private GameObject SubEffect;
    private void OnTriggerEnter2D(Collider2D taget)
    {
        // Type 0 damages only colliders sharing this object's tag, type 1 poisons any collider at
        // a fifth of damage (10 gives 2 per tick), type 3 damages any collider; other values do
        // nothing.
        switch (type)
        {
            case 0:
                {
                    if (taget.tag == gameObject.tag)
                    {
                        taget.SendMessage("EffectDamage", damage);
                        if(taget != null)
                        {
                            CreateSubEffect(taget.gameObject);
                        }
                    }
                    break;
                }
            case 1:
                {
                    taget.SendMessage("EffectPosion", damage * 0.2f);
                    break;
                }
            case 3:
                {
                    taget.SendMessage("EffectDamage", damage);
                    if(taget!=null)
                    {
                        CreateSubEffect(taget.gameObject);
                    }
                    break;
                }
            default:
                break;
        }
    }
    private void CreateSubEffect(GameObject taget)
    {
        GameObject go = Instantiate(SubEffect);
        // z is forced to 0 and the target's tag is copied onto the spawned effect.
        go.transform.position = new Vector3(taget.transform.position.x, taget.transform.position.y,0);
        go.tag = taget.tag;
        go.SetActive(true);
    }
}
