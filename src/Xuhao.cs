/*
 * A shooter. Each physics step it casts a line ahead for a Zombies-layer collider whose tag (its
 * row) matches its own. On a hit it fires, grants experience and waits the PlantBase cooldown
 * before scanning again. Each shot shows a muzzle effect, and a second later spawns Bullet with
 * base damage plus attackBoots.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Xuhao : MonoBehaviour
{
    //Com componen
    [SerializeField]
    PlantBase plantBase;

    //config
    public Transform WeaponPoin;
    public GameObject Bullet;
    public GameObject Effect;
    public Transform sighStart;
    public Transform sighEnd;
    private bool spotted = false;

    void Start()
    {
        // The sight line ends at x = 4.8 minus sighStart's local x, at the same height; for
        // example, a local x of 0.3 puts the end at world x 4.5.
        sighEnd.position = new Vector3(4.8f - sighStart.localPosition.x, sighStart.position.y, sighStart.position.z);
        StartCoroutine(doFind());
    }

    private IEnumerator doFind()
    {
        while (!spotted)
        {
            yield return new WaitForFixedUpdate();
            Debug.DrawLine(sighStart.position, sighEnd.position, Color.green);
            RaycastHit2D hit = Physics2D.Linecast(sighStart.position, sighEnd.position, 1 << LayerMask.NameToLayer("Zombies"));
            // Requiring a matching tag limits targets to zombies in the same row.
            if (hit && hit.collider.tag == gameObject.tag)
            {
                StartCoroutine(doAttack());
                break;
            }
        }
    }

    private IEnumerator doAttack()
    {
        StartCoroutine(SwampBullet());
        GetComponent<PlantBase>().IncreateExp();
        spotted = true;
        yield return new WaitForSeconds(GetComponent<PlantBase>().cooldown);
        spotted = false;
        StartCoroutine(doFind());
    }

    private IEnumerator SwampBullet()
    {
        GameObject effect = Instantiate(Effect, WeaponPoin);
        effect.GetComponent<EffectDestroy>().setHang(plantBase.hang);
        yield return new WaitForSeconds(1f);              
        GameObject go = Instantiate(this.Bullet, WeaponPoin);
        // Example: damage 20 during an attack boost of 4 gives 24.
        go.GetComponent<BulletBase>().damage = GetComponent<PlantBase>().damage + plantBase.attackBoots; //damage cong them
        go.tag = gameObject.tag;
        go.GetComponent<BulletBase>().setHang(plantBase.hang);       
    }
}
