/*
 * Drives one defender slot's button. Setup sets the sprite on image and shadow, the cooldown
 * length and the price text. A cooldown drains the shadow's fill from full to empty over that
 * time. hasCreatePlant starts a cooldown only when none is running, and isCoolDown reports it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemPlantPlay : MonoBehaviour {
    public Image image;
    public Image shadow;
    public Text txtTimeCounter;

    private bool isCoolTime = false;
    public float time = 5; // time coolTime
    public int price = 3;
    //thiết lập
    public void Setup(Sprite sprite, float coolTime)
    {
        time = coolTime;
        image.sprite = sprite;
        shadow.sprite = sprite;
        // The counter text shows the price, not the cooldown.
        txtTimeCounter.text = string.Empty + price;
    }

    //tạo bóng coolTime thanh time biến mất
    public void SetCooldown()
    {   
        // No guard here; only hasCreatePlant checks isCoolTime first.
        StartCoroutine(Cooldown(time));
    }

    //tạo coolTime
    IEnumerator Cooldown(float time)
    {
        isCoolTime = true;
        // Uses 100 steps of time/100 seconds: a 5 s cooldown waits 0.05 s per step and lowers the
        // fill by 0.01 each time.
        float delta = time / 100;
        float total = time;
        while (total > 0)
        {
            total -= delta;
            shadow.fillAmount = total / time;
            yield return new WaitForSeconds(delta);
        }
        isCoolTime = false;
    }

    //tạo cây 
    public void hasCreatePlant()
    {
        if (!isCoolTime)
        {
            SetCooldown();
        }
    }

    //choide clicl
    public void itemPlantClick()
    {
       
    }

    //cô
    public bool isCoolDown() {
        return isCoolTime;
    }
}
