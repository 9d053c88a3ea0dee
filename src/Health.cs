/*
 * Tracks a unit's health, shows it on a fill-image bar and pops up a floating damage number for
 * each hit. The boss classes reach TakenDamage through SendMessage. Optional regeneration runs as
 * a repeating Invoke, which every hit cancels and then restarts after regenHitDelay.
 */
using UnityEngine;
using UnityEngine.UI;

public class Health : MonoBehaviour
{
    [SerializeField]
    private Canvas canvas;

    [SerializeField]
    private Image healthBar;

    [SerializeField]
    private GameObject TextEffectPrefab;

    public float maxHealth;
    public float health;

    public bool canRegen;
    public float regenAmount;
    public float regenTime;
    public float regenHitDelay;

    // Use this for initialization
    void Start()
    {
        health = maxHealth;

        if (canRegen)
        {
            InvokeRepeating("Regen", regenTime, regenTime);
        }
    }

    /// <summary>
    /// Reaching zero clamps health to 0 and calls Die, which passes this object to
    /// PlayManager.killZombies. Regen is rescheduled after every hit whenever canRegen is set.
    /// </summary>
    public void TakenDamage(float amount)
    {
        if (IsInvoking("Regen"))
        {
            CancelInvoke("Regen");
        }

        health -= amount;
        HitScrollEffect(amount);


        healthBar.fillAmount = health / maxHealth;

        if (health <= 0)
        {
            health = 0;
            Die();
        }

        if (canRegen)
        {
            InvokeRepeating("Regen", regenHitDelay, regenTime);
        }
    }

    public void HitScrollEffect(float damage)
    {
        GameObject obj = Instantiate(TextEffectPrefab, canvas.transform);
        obj.GetComponentInChildren<Text>().text = "-" + damage;
        obj.SetActive(true);
    }

    public void EffectDamage( float damage)
    {
        TakenDamage(damage);
    }

    public void Die()
    {
        PlayManager.instance.killZombies(gameObject);
    }

    /// <summary>
    /// Adds regenAmount every regenTime seconds. Once health reaches maxHealth, the overshoot is
    /// clamped and the repeating call stops.
    /// </summary>
    void Regen()
    {
        health += regenAmount;
        healthBar.fillAmount = health / maxHealth;

        if (health >= maxHealth)
        {
            health = maxHealth;

            if (IsInvoking("Regen"))
            {
                CancelInvoke("Regen");
            }
        }
    }
}
