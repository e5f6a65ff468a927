/*
 * Enemy data holder: Awake grabs this object's SpriteRenderer into showImage, and Dead is an empty
 * overridable hook.
 */
using UnityEngine;
using Fungus;

public class EnemyBase : MonoBehaviour
{

	public SpriteRenderer showImage;
	public string monsterName;
	public int maxHp;
	public int currentHp;
	public int attack;
	public int addGold;
	protected void Awake() {
		showImage = GetComponent<SpriteRenderer>();
	}
	protected void Start()
	{

	}

	public virtual void Dead() {

	}
}
