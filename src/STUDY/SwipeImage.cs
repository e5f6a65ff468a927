/*
 * While exactly one finger touches the screen, the object is nudged along local X on every frame
 * that the touch moves or stays still. It moves toward the side the finger is on, compared with
 * where the touch began, through a DOTween move that lasts one frame. Example: sidewaysForce 200
 * at deltaTime 0.02 moves it 4 units per frame.
 */
using DG.Tweening;
using UnityEngine;

namespace STUDY {
public class SwipeImage : MonoBehaviour {

    public float forwardForce = 300f;
    public float sidewaysForce = 200f;

    public GameObject imageGo;
    private Vector2 initialPosition;

    void Update()
    {
        print(" in update");
        if (Input.touchCount == 1)
        {
            print("touch count 1");
            Touch touch = Input.GetTouch(0);

            if (touch.phase == TouchPhase.Began)
            {
                initialPosition = touch.position;
            }
            if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
            {
                // Sign yields -1, 0 or 1, so the speed does not depend on how far the finger has
                // travelled.
                float sideVal = System.Math.Sign(touch.position.x - initialPosition.x);
                print(string.Format("@@@@ the value short name is : {0} ", sideVal));

                transform.DOLocalMoveX(transform.localPosition.x + sidewaysForce * sideVal * Time.deltaTime, Time.deltaTime);
            }
        }
    }
}
}
