/*
 * Collectible coin. The first trigger contact counts it into the shared Bicycle_DataUI totals and
 * fires the flash animation. It then plays a grow-then-shrink tween with a drift that depends on
 * the player's heading, and deactivates the coin after the effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Bicycle_Coin : MonoBehaviour {

	public Bicycle_DataUI dataManager;
	public Bicycle_PlayerCtrl playerCtrl;
	public bool hasGot;

	private void OnTriggerEnter2D(Collider2D collision)
	{
		// hasGot blocks double counting if another trigger contact arrives while the effect is
		// still playing.
		if (hasGot)
			return;

		hasGot = true;

		StartCoroutine(GetEffect());

		dataManager.currentCoins++;
		dataManager.coinsLeft--;
		gameObject.GetComponent<Animator>().SetTrigger("flash");
	}

	IEnumerator GetEffect()
	{
		gameObject.GetComponent<SpriteRenderer>().sortingOrder = 30;
		Sequence seq = DOTween.Sequence();
		// Heading up adds a sideways drift on x; every other heading drifts upward only.
		if (playerCtrl.currentDirection == Bicycle.PlayerCurrentDirection.up)
		{
			seq.Append(transform.DOScale(new Vector3(2, 2, 2), 0.3f)).
				 Append(transform.DOScale(Vector3.zero, 0.2f)).
				 Insert(0, transform.DOLocalMoveX(transform.localPosition.x + 0.3f, seq.Duration())).
				 Insert(0, transform.DOLocalMoveY(transform.localPosition.y + 0.3f, seq.Duration()));
		}
		else
		{
			seq.Append(transform.DOScale(new Vector3(2, 2, 2), 0.3f)).
				 Append(transform.DOScale(Vector3.zero, 0.2f)).
				 Insert(0, transform.DOLocalMoveY(transform.localPosition.y + 0.3f, seq.Duration()));
		}
		// The wait matches the 0.3 s + 0.2 s of scaling, so the coin is hidden once it has shrunk
		// to zero.
		yield return new WaitForSeconds(0.5f);

		gameObject.SetActive(false);
	}

}
