/*
 * Base for panels with a close button and an optional operate panel. Awake takes the UIController
 * from the object tagged DigCtrl and wires closeBtn to the virtual Close. When operatePanelGo is
 * set, Awake also fetches that panel's first child Button and the Text on its child named
 * operateText. OnEnable hides the operate panel each time the panel is shown.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

namespace Dig
{
    public class GameUIBase : SerializedMonoBehaviour,IListener
    {
        protected UIController father;
        public Button closeBtn;

        [Header("OperatePanel")]
        public GameObject operatePanelGo;
        public Button operateBtn;
        public Text operateText;

        protected void Awake()
        {
            father = GameObject.FindWithTag("DigCtrl").GetComponent<UIController>();
            closeBtn.onClick.AddListener(Close);
            if(operatePanelGo != null)
            {
                operateBtn = operatePanelGo.GetComponentInChildren<Button>();
                operateText = operatePanelGo.transform.Find("operateText").GetComponent<Text>();
            }

        }

        protected void Start()
        {

        }

        public virtual void OnEnable()
        {
            if(operatePanelGo != null)
            {
                operatePanelGo.SetActive(false);
            }
        }

        public virtual void Close()
        {
        }

        public virtual void OnEvent(EVENT_TYPE eventType, Component sender, UnityEngine.Object param = null)
        {
            
        }
    }
}
