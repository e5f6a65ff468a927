/*
 * Card data asset, created from the asset menu under CK/Card.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewCard" ,menuName = "CK/Card")]
public class CK_Card : ScriptableObject
{
    public int index;
    public Sprite image;
    public string info;
    public int count;
}
