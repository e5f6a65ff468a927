using UnityEngine;

namespace DXC
{
    public class Stairs : MonoBehaviour
    {
        /// <summary>
        /// True means the tile leads up one floor; false means down.
        /// </summary>
        public bool upStaris;
        // Start is called before the first frame update
        private void Start()
        {
        }
    }
}
