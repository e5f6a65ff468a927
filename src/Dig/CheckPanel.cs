/*
 * A confirmation panel that shows a damage amount. Cancel hides it, and OK runs the dig
 * controller's TimeChanged and then hides the panel.
 */
using UnityEngine.UI;
using UnityEngine;

namespace Dig {
	public class CheckPanel : MonoBehaviour {
		private DigFloorController fatherCtrl;
		public Button okBtn;
		public Button cancelBtn;
		public Text damageText;

		// Use this for initialization
		void Start () {
		 cancelBtn.onClick.AddListener(Cancel);
		}

		public void Init(int damage) {
			damageText.text = damage.ToString() + " 伤害";
			// Listeners are wired only on the first Init, so later calls don't stack duplicate
			// handlers.
			if(fatherCtrl == null) {
				fatherCtrl = GameObject.FindWithTag("DigCtrl").GetComponent<DigFloorController>();
				okBtn.onClick.RemoveAllListeners();
				okBtn.onClick.AddListener(fatherCtrl.TimeChanged);
				okBtn.onClick.AddListener(this.Cancel);
			}
		}

		void Cancel() {
			gameObject.SetActive(false);
		}
	}
}
