/*
 * A planting slot. While an ItemDrag object overlaps it, its highlight shows and PlayManager's
 * current slot is set to id. On exit, the highlight hides and the current slot becomes -1.
 * hasPlant turns its CircleCollider2D off while the slot is occupied, so drags no longer register.
 */
using Spine.Unity;
using UnityEngine;

public class Odat : MonoBehaviour
{
    public int id;
    public GameObject effectTarget;

    public int Hang = 1;

    private void OnTriggerEnter2D(Collider2D target)
    {
        if (target.tag == "ItemDrag")
        {
            activeTaget();
        }
    }

    private void OnTriggerExit2D()
    {
        //deactiveTaget
        effectTarget.SetActive(false);      
        PlayManager.instance.updateCurrent(-1);
    }

    private void activeTaget()
    {    
        effectTarget.SetActive(true);
        PlayManager.instance.updateCurrent(id);
    }

    public void hasPlant(bool check)
    {
        if (check)
        {
            GetComponent<CircleCollider2D>().enabled = false;
        }
        else
        {
            GetComponent<CircleCollider2D>().enabled = true;
        }
    }

}
