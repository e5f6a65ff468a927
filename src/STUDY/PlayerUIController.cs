/*
 * Shows each SHOW_INFO message in the popup's child Text for 2.5 seconds. It then clears the text,
 * unless a newer message has replaced it in the meantime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace STUDY
{
	public class PlayerUIController : MonoBehaviour, IListener
	{
		public GameObject infoPopup;
		private int infoCount;
		private void Start ()
		{
			EventManager.Instance.AddListener (EVENT_TYPE.SHOW_INFO, this);
		}

		public void OnEvent (EVENT_TYPE eventType, Component sender, Object param = null)
		{
		}

		public void OnEvent (EVENT_TYPE eventType, ScriptableObject sender, Object param = null)
		{
			if (eventType == EVENT_TYPE.SHOW_INFO)
			{
				ShowInfo ((PassString) param);
			}
		}

		private void ShowInfo (PassString inPass)
		{
			// Each message starts its own coroutine; only the newest message's timer clears the text.
			StartCoroutine (ShowInfoCor (inPass.passStr));
		}

		private IEnumerator ShowInfoCor (string inStr)
		{
			// Suppose message A shows and message B arrives a second later. When A's timer ends,
			// it finds infoCount at 2 rather than 1, so B's text stays.
			int shown = ++infoCount;
			infoPopup.GetComponentInChildren<Text> ().text = inStr;
			yield return new WaitForSeconds (2.5f);
			if (shown == infoCount)
				infoPopup.GetComponentInChildren<Text> ().text = "";
		}
	}
}
