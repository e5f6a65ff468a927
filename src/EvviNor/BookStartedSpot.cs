/*
 * Moves spot onto bookUI's position once, when Start runs.
 */
using UnityEngine;

namespace EvviNor
{
    public class BookStartedSpot : MonoBehaviour {

        public GameObject bookUI;
        public GameObject spot;

        void Start()
        {
            spot.transform.position = bookUI.transform.position;
        }
    }
}
