/*
 * Sets the fade screen's sprite, either a random one (index is updated to match) or the one at the
 * current index.
 */
using UnityEngine;
using UnityEngine.UI;

public class GlobalFadeUI : MonoBehaviour {

	//自定义淡出界面的类
	public Sprite[] sprites;
	public Image targetSprite;
	public int index = 0;
    public void SetFadeSprite(bool isRandom)
	{
		if (isRandom)
		{
			index = Random.Range(0, sprites.Length);
			targetSprite.sprite = sprites[index];
		}
		else
			targetSprite.sprite = sprites[index];
	}
}
