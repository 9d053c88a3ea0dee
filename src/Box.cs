/*
 * Drives one slot's visuals: unlock sets its sprite and number text, while setSelelted and
 * setAtkack switch two separate marker objects on or off.
 */
using UnityEngine;
using UnityEngine.UI;

public class Box : MonoBehaviour
{
    public Image icon;
    public Text txtNumber;
    public GameObject seleted;
    public GameObject attack;

    public void unlock(Sprite sprite, int number)
    {
        icon.sprite = sprite;
        txtNumber.text = "" + number;
    }

    public void setSelelted(bool check)
    {
        seleted.SetActive(check);
    }

    public void setAtkack(bool check)
    {
        attack.SetActive(check);
    }
}
