using UnityEngine;

public class ZombieEffectAttack : MonoBehaviour
{
    public float damage = 5;

    // cham cay cung hang: khien (hpBoots) do truoc, cay nhan phan con lai
    private void OnTriggerEnter2D(Collider2D target)
    {
        PlantBase plant = target.GetComponent<PlantBase>();
        if (plant != null && target.tag == gameObject.tag)
        {
            float shield = Mathf.Min(plant.hpBoots, damage);
            plant.hpBoots -= shield;
            plant.hasAttacked(damage - shield);
            Destroy(gameObject);
        }
    }
}
