/*
 * Stores a drag item's id and shows sprites[id] when the id is below the list count; otherwise it
 * keeps the current sprite.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemDrag : MonoBehaviour {
   public SpriteRenderer render;
    public List<Sprite> sprites;
    private int id;
	// set id , get id
	public void setId(int id)
    {
        this.id = id;
        if (id< sprites.Count)
        {
            render.sprite = sprites[id];
        }
    }
    public int getId()
    {
        return id;
    }
}
