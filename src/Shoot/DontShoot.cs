/*
 * Hides touchArea every time this object is enabled.
 */
using UnityEngine;

namespace Shoot
{
    public class DontShoot : MonoBehaviour
    {
        public GameObject touchArea;
        private void OnEnable()
        {
            touchArea.SetActive(false);
        }
    }
}
