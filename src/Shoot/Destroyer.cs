/*
 * Lets other code destroy this GameObject by calling DestroyMyself.
 */
using UnityEngine;

namespace Shoot
{
    public class Destroyer : MonoBehaviour
    {
        public void DestroyMyself()
        {
            Destroy(gameObject);
        }
    }
}
