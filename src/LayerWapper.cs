/*
 * Sets the sorting order of the first child SpriteRenderer from a row number, using 5 × row + 2
 * for rows 1 to 4. For example, row 2 gives 12, which sits above that row's boss mesh (10) and ice
 * overlay (11).
 */
using UnityEngine;

public class LayerWapper : MonoBehaviour
{
    [SerializeField]
    private int Hang = 1;

    // Use this for initialization
    void Start()
    {
        SetHang(Hang);
    }

    public void SetHang(int hang)
    {
        Hang = hang;
        switch (hang)
        {
            case 1:
                GetComponentInChildren<SpriteRenderer>().sortingOrder = 7;
                break;
            case 2:
                GetComponentInChildren<SpriteRenderer>().sortingOrder = 12;
                break;
            case 3:
                GetComponentInChildren<SpriteRenderer>().sortingOrder = 17;
                break;
            case 4:
                GetComponentInChildren<SpriteRenderer>().sortingOrder = 22;
                break;
        }
    }
}
