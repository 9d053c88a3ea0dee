/*
 * Groups references to a slot's main, image, shadow and cooldown-number objects.
 */
using UnityEngine;

public class ItemPlay : MonoBehaviour {
    public GameObject Main;
    public GameObject Image; //hình cây
    public GameObject Shadow;
    public GameObject Number; // number coolTime
}
