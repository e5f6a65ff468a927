/*
 * Holds an explosion's radius and attack values, set in the inspector.
 */
using UnityEngine;

namespace Shoot
{
    public class ExplosionManager : MonoBehaviour
    {
        public float radius;
        public float attack;
    }

}
