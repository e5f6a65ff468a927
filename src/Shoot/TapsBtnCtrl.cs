/*
 * Tab switcher: OnEnable hides every tab highlight and panel, and tapsChange shows only the pair
 * at idx, with tapsBtn and panels matched by index.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Shoot
{
    public class TapsBtnCtrl : MonoBehaviour
    {
        public Image[] tapsBtn;
        public GameObject[] panels;
        void OnEnable()
        {
            for (int i = 0; i < tapsBtn.Length; i++)
            {
                tapsBtn[i].enabled = false;
                panels[i].SetActive(false);
            }
        }
        // Use this for initialization
        void Start()
        {

        }

        public void tapsChange(int idx)
        {
            for (int i = 0; i < tapsBtn.Length; i++)
            {
                // An idx outside the range hides all tabs; panels needs at least as many entries
                // as tapsBtn.
                tapsBtn[i].enabled = (i == idx) ? true : false;
                panels[i].SetActive((i == idx) ? true : false);
            }
        }
    }
}
