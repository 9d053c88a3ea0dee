/*
 * Tracks a house's health from MaxHP and destroys its GameObject once damage brings health to zero
 * or below.
 */
using UnityEngine;

public class Houses : MonoBehaviour {
    private float hp;
    [SerializeField]
    private float MaxHP = 100;
    void Start()
    {
        hp = MaxHP;
    }
    public void TakenDamage(float damage)
    {
        hp = hp - damage;
        if (hp <= 0)
        {
            hp = 0;
            CreateEffectDestroy();
        }
    }
    private void CreateEffectDestroy()
    {
        Destroy(gameObject);
    }
}
