/*
 * Declares an empty StateMachineBehaviour that adds nothing to animator states.
 */
using UnityEngine;
namespace ZombiesVsPlants
{
    public class EmptyClass : StateMachineBehaviour
    {
    }
}
