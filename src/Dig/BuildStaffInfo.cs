/*
 * Holds references to a check panel, an OK button and buildable objects; Start and Init do
 * nothing.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

namespace Dig  {
	public class BuildStaffInfo : MonoBehaviour {

		public GameObject checkInfo;
		public Button okBtn;

		public List<GameObject> couldBuildGoList;

		// Use this for initialization
		void Start () {
		}

		void Init() {
		}
	}
}
