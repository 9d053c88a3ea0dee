/*
 * On a mouse click over this object's collider, logs "Clicked" and sends Move to every component
 * on the same object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossBase : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    IEnumerator DoMove()
    {
        yield return new WaitForSeconds(4f);
    }
    private void OnMouseDown()
    {
        Debug.Log("Clicked");
        SendMessage("Move");
    }
}
