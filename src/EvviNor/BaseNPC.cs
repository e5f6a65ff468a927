/*
 * Base for NPC panels: Awake finds the CardsBottle on the object tagged cardBottle, and Start
 * wires closeBtn so a click deactivates this panel's GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvviNor
{
    public class BaseNPC : MonoBehaviour {

        public Button closeBtn;
        public CardsBottle cardController;

        protected void Awake()
        {
            cardController = GameObject.FindWithTag("cardBottle").GetComponent<CardsBottle>();
        }

        protected virtual void OnEnable()
        {

        }

        private void OnDisable()
        {

        }

        protected void Start () {
            closeBtn.onClick.AddListener(Close);
	}

        /// 关闭按钮所需的方法
        private void Close()
        {
            gameObject.SetActive(false);
        }
    }
}
