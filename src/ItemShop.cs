/*
 * setText writes the count and hides the selection marker, and setSeleted shows it again, so each
 * setText call clears the selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemShop : MonoBehaviour
{
    public Text txtCount;
    public GameObject seleted;

    public void setText(int count)
    {
        txtCount.text = "" + count;
        seleted.SetActive(false);
    }

    public void setSeleted()
    {
        seleted.SetActive(true);
    }
}
