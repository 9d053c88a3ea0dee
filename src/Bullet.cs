/*
 * Satisfies IWeapon with a Shoot method that does nothing.
 */
using UnityEngine;

public class Bullet : MonoBehaviour, IWeapon
{
    public void Shoot()
    {
    }
}
