/*
 * Holds a drop target's id; setting it swaps in the matching sprite only when the id is below the
 * sprite count.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemDrop : MonoBehaviour {

    public SpriteRenderer render;
    public List<Sprite> sprites;
    private int id;
    // set id, get id
    public void setId(int id)
    {
        this.id = id;
        if (id < sprites.Count)
        {
            render.sprite = sprites[id];
        }
    }
    public int getId()
    {
        return id;
    }
}
