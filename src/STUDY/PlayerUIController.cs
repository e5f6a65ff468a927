using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace STUDY
{
	public class PlayerUIController : MonoBehaviour, IListener
	{
		public GameObject infoPopup;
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
			// Each message starts its own coroutine, so an earlier one's timer can clear a newer
			// message before its 2.5 seconds end.
			StartCoroutine (ShowInfoCor (inPass.passStr));
		}

		private IEnumerator ShowInfoCor (string inStr)
		{

			// Writes to the first Text under infoPopup; the popup object itself is never shown or
			// hidden here.
			infoPopup.GetComponentInChildren<Text> ().text = inStr;
			yield return new WaitForSeconds (2.5f);
			infoPopup.GetComponentInChildren<Text> ().text = "";
		}
	}
}
