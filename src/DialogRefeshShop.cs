/*
 * Opens and closes the shop refresh dialog by setting the Animator's "show" flag, and both OK and
 * Cancel only close it.
 */
using UnityEngine;

public class DialogRefeshShop : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    public void Show()
    {
        GetComponent<Animator>().SetBool("show", true);
    }

    public void OkClick()
    {
        GetComponent<Animator>().SetBool("show", false);
    }
    public void Cancel()
    {
        GetComponent<Animator>().SetBool("show", false);
    }
}
