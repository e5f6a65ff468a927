/*
 * A short-lived popup: Init fills the child Text with a message, and enabling the object starts a
 * 1.5 s timer after which it destroys itself.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace DXC
{
    public class InfopopUI : MonoBehaviour
    {
        public Text infoText;
        private void Awake()
        {

        }

        // Start is called before the first frame update
        void Start()
        {

        }

        public void Init(string inStr)
        {
            // The Text is looked up again on every Init, replacing any inspector value.
            this.infoText = GetComponentInChildren<Text>();
            this.infoText.text = inStr;
        }
        private void OnEnable()
        {
            StartCoroutine(WaitAndDestory());
        }
        IEnumerator WaitAndDestory()
        {
            yield return new WaitForSeconds(1.5f);
            Destroy(this.gameObject);
        }

    }
}
