using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace Dig{

    public class TimeFly : MonoBehaviour
    {
        public Text descText;

        DigFloorController fatherCtrl;
        void Awake()
        {
            descText = GetComponentInChildren<Text>();

            fatherCtrl = GameObject.FindWithTag("DigCtrl").GetComponent<DigFloorController>();

            print(GameObject.FindWithTag("DigCtrl"));
        }

        void Start()
        {
            print(GameObject.FindWithTag("DigCtrl"));
        }

        public void Use()
        {   
            // Awake only runs once the object is first active, so the controller can still be
            // unset when Use is called on an inactive card.
            if (fatherCtrl==null){
                    fatherCtrl = GameObject.FindWithTag("DigCtrl").GetComponent<DigFloorController>();
            }

            TimeState timestate = fatherCtrl.timeState;

            int day = fatherCtrl.day;
            string text="";

            text +="第 "+day+" 天";

            if (timestate==TimeState.Day){
                text+=" 白天";
            }else{
                text+=" 晚上";
            }

            // The object must be active before StartCoroutine, which fails on an inactive object,
            // and before descText is written, since Awake finds it on the first activation.
            gameObject.SetActive(true);
            descText.text = text;
            StartCoroutine(StartCor());
        }
        /// <summary>
        /// Timeline: text 0–1s, plain black 1–2s, fade from 2s, off at 3.5s.
        /// </summary>
        IEnumerator StartCor(){
            //第一步:默认背景为黑色
            gameObject.GetComponent<Image>().color = Color.black;

            //第二步 显示文字 1s
            descText.gameObject.SetActive(true);
            yield return new WaitForSeconds(1f);

            //第三步 隐藏文字, 背景渐隐
            descText.gameObject.SetActive(false);
            yield return new WaitForSeconds(1f);
            gameObject.GetComponent<Image>().DOFade(0,2f);

            //第四步 1.5s 后关掉
            yield return new WaitForSeconds(1.5f);
            gameObject.SetActive(false);
        }
    }
}
