/*
 * Makes a character run off to the left when a battle is lost, then shows the failure popup once
 * it leaves camera view. It registers for BATTLE_FAIL in Start and does nothing on level 33, where
 * LevelController turns a failure into an ending dialogue instead.
 */
using UnityEngine;

namespace Shoot
{
    public class GIRL : MonoBehaviour, IListener
    {

        private Animator animator;
        public bool run = false;

        public GameObject failedPopup;
        // Use this for initialization
        void Start()
        {
            animator = gameObject.GetComponent<Animator>();
            EventManager.Instance.AddListener(EVENT_TYPE.BATTLE_FAIL, this);
        }

        // Update is called once per frame
        void Update()
        {
            if (run)
            {

                // Moves one unit per second along its own left axis while run is set.
                transform.Translate(Vector3.left * Time.deltaTime * 1f, Space.Self);
            }
        }

        public void OnEvent(EVENT_TYPE eventType, Component sender, Object param = null)
        {
            if (eventType == EVENT_TYPE.BATTLE_FAIL)
            {
                FailHappen();
            }
        }

        public void FailHappen()
        {
            // Reads the level from the object tagged LevelConfig, so such an object with a
            // LevelController must exist in the scene.
            if (GameObject.FindWithTag("LevelConfig").GetComponent<LevelController>().currentLevelScript.index == 33)
            {
                return;
            }
            run = true;
            animator.SetBool("run", run);
        }

        /// <summary>
        /// Unity calls this whenever no camera renders this object any more.
        /// </summary>
        void OnBecameInvisible()
        {
            failedPopup.SetActive(true);

        }

    }
}
