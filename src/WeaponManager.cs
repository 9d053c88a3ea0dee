/*
 * MonoBehaviour with an empty explicit constructor and no other behaviour.
 */
using UnityEngine;

public class WeaponManager : MonoBehaviour
{
    public WeaponManager()
    {
    }
}
