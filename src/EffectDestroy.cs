/*
 * Destroys a visual effect after a set time and puts its particle or sprite renderers in a lane's
 * sorting order. Start reads the GameObject's tag, Hang1 to Hang4. A spawner that sets the tag
 * right after Instantiate still has it applied, because Start runs later. setHang does the same
 * from a lane number, and setTagLayerSprite sets a SpriteRenderer instead of particles. Lane n
 * maps to order 5n+3 (8, 13, 18, 23), one above that lane's bullets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[SerializeField]
public class EffectDestroy : MonoBehaviour
{
    // sửa thuộc tính destroy bên ngoài
    // destroy sau loop nếu khác 0
    [SerializeField]
    private float time = 3;
    [SerializeField]
    private bool atuo = true;

    // Use this for initialization
    void Start()
    {
        if (atuo)
        {
            //emove sau một khoảng thời gian;
            StartCoroutine(Autodestroy());
        }

        // Tags other than Hang1 to Hang4 leave sorting untouched.
        switch (tag)
        {
            case "Hang1":
                // A ParticleSystemRenderer on the root is required here. GetComponentsInChildren
                // also returns the root, so the root is set twice, and the Length test only skips
                // an empty loop.
                GetComponent<ParticleSystemRenderer>().sortingOrder = 8;
                if (GetComponentsInChildren<ParticleSystemRenderer>().Length > 0)
                    foreach (ParticleSystemRenderer partcile in GetComponentsInChildren<ParticleSystemRenderer>())
                    {
                        partcile.sortingOrder = 8;
                    }
                break;
            case "Hang2":
                GetComponent<ParticleSystemRenderer>().sortingOrder = 13;
                if (GetComponentsInChildren<ParticleSystemRenderer>().Length > 0)
                    foreach (ParticleSystemRenderer partcile in GetComponentsInChildren<ParticleSystemRenderer>())
                    {
                        partcile.sortingOrder = 13;
                    }
                break;
            case "Hang3":
                GetComponent<ParticleSystemRenderer>().sortingOrder = 18;
                if (GetComponentsInChildren<ParticleSystemRenderer>().Length > 0)
                    foreach (ParticleSystemRenderer partcile in GetComponentsInChildren<ParticleSystemRenderer>())
                    {
                        partcile.sortingOrder = 18;
                    }
                break;
            case "Hang4":
                GetComponent<ParticleSystemRenderer>().sortingOrder = 23;
                if (GetComponentsInChildren<ParticleSystemRenderer>().Length > 0)
                    foreach (ParticleSystemRenderer partcile in GetComponentsInChildren<ParticleSystemRenderer>())
                    {
                        partcile.sortingOrder = 23;
                    }
                break;

        }

    }


    //thiết lập hàng 
    public void setHang(int hang)
    {

        //layer

        switch (hang)
        {
            // Same orders as the tag cases, chosen by number; values outside 1 to 4 change
            // nothing.
            case 1:
                GetComponent<ParticleSystemRenderer>().sortingOrder = 8;
                if (GetComponentsInChildren<ParticleSystemRenderer>().Length > 0)
                    foreach (ParticleSystemRenderer partcile in GetComponentsInChildren<ParticleSystemRenderer>())
                    {
                        partcile.sortingOrder = 8;
                    }
                break;
            case 2:
                GetComponent<ParticleSystemRenderer>().sortingOrder = 13;
                if (GetComponentsInChildren<ParticleSystemRenderer>().Length > 0)
                    foreach (ParticleSystemRenderer partcile in GetComponentsInChildren<ParticleSystemRenderer>())
                    {
                        partcile.sortingOrder = 13;
                    }
                break;
            case 3:
                GetComponent<ParticleSystemRenderer>().sortingOrder = 18;
                if (GetComponentsInChildren<ParticleSystemRenderer>().Length > 0)
                    foreach (ParticleSystemRenderer partcile in GetComponentsInChildren<ParticleSystemRenderer>())
                    {
                        partcile.sortingOrder = 18;
                    }
                break;
            case 4:
                GetComponent<ParticleSystemRenderer>().sortingOrder = 23;
                if (GetComponentsInChildren<ParticleSystemRenderer>().Length > 0)
                    foreach (ParticleSystemRenderer partcile in GetComponentsInChildren<ParticleSystemRenderer>())
                    {
                        partcile.sortingOrder = 23;
                    }
                break;

        }
    }
    //thiết lập layer cho hàng 
    public void setTagLayerSprite(string tag)
    {
        //layer
        switch (tag)
        {
            // Meant for sprite-based effects: the tag passed in, not the object's own tag, picks
            // the order.
            case "Hang1":
                GetComponent<SpriteRenderer>().sortingOrder = 8;
                break;
            case "Hang2":
                GetComponent<SpriteRenderer>().sortingOrder = 13;
                break;
            case "Hang3":
                GetComponent<SpriteRenderer>().sortingOrder = 18;
                break;
            case "Hang4":
                GetComponent<SpriteRenderer>().sortingOrder = 23;
                break;

        }
    }
    IEnumerator Autodestroy()
    {

        // Waits time seconds (3 by default), then destroys the whole GameObject.
        yield return new WaitForSeconds(time);
        Destroy(gameObject);

    }
}
