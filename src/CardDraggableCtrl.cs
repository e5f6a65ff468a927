/*
 * Turns dragging on or off on this object's Fungus Draggable2D.
 */
using UnityEngine;
using Fungus;

public class CardDraggableCtrl : MonoBehaviour
{
    public void SetCardDraggable(bool draggable)
    {
        gameObject.GetComponent<Draggable2D>().DragEnabled = draggable;
    }
}
