/*
 * Example component with a method that logs once and a coroutine that logs, waits timeToWait
 * seconds (5 by default), then logs again when run through StartCoroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CustomScript : MonoBehaviour
{
	public string myString = "";
	public float timeToWait = 5f;

	public void MyFunction()
	{
		Debug.Log("Called my function");
	}

	public IEnumerator MyCoroutine()
	{
		Debug.Log("Called my coroutine");
		yield return new WaitForSeconds(timeToWait);
		Debug.Log("Coroutine finished");
	}
}
