/*
 * Shows panel with images[index] as its sprite; index must be a valid position in images.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EvviNor
{
    public class CardDetailCtrl : MonoBehaviour {
        public Sprite[] images;
        public Image targetImg;
        public GameObject panel;

        public void ChangeDetail(int index)
        {
            targetImg.sprite = images[index];
            panel.SetActive(true);
        }
    }
}
