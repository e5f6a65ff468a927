/*
 * A dialog that shows an NPC's text; the yes button runs the NPC's action and closes, and the no
 * button only closes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DXC
{
    public class TalkNPCUI : MonoBehaviour
    {
        public Text descText;
        public Button yesBtn;
        public Button noButton;
        // Start is called before the first frame update
        private void Start()
        {
            noButton.onClick.AddListener(Close);
        }

        public void Init(PassNPC inPara)
        {
            descText.text = inPara.passStr;
            yesBtn.onClick.RemoveAllListeners();
            // Old listeners are cleared first so that yes runs only the latest NPC's action.
            yesBtn.onClick.AddListener(() => { inPara.action(); Close(); });
        }

        private void Close()
        {
            this.gameObject.SetActive(false);
        }
    }
}
