/*
 * Base for pickups: GetItem finds the object tagged getItemEmitter and plays its sound, and
 * subclasses call it before posting their own events. OnEvent does nothing.
 */
using FMODUnity;
using UnityEngine;

namespace DXC
{
    public class IItemBase : MonoBehaviour, IListener
    {
        private StudioEventEmitter tmpEmitter;

        // Start is called before the first frame update
        void Start()
        {

        }
        public virtual void GetItem()
        {
            tmpEmitter = GameObject.FindWithTag("getItemEmitter").GetComponent<StudioEventEmitter>();
            tmpEmitter.Play();
        }

        public void OnEvent(EVENT_TYPE eventType, Component sender, Object param = null)
        {

        }
    }
}
