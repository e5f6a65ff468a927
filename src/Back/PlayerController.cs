/*
 * Moves the object sideways while an arrow key is held and drives its walk animation. Awake caches
 * the Animator and SpriteRenderer, Update reads the keys each frame, and Move shifts the local x
 * by speed times the frame time and sets the "move" bool, which is cleared once neither key is
 * held.
 */
using UnityEngine;

namespace Back
{
    public class PlayerController : MonoBehaviour
    {
        [Header("参数")]
        public float speed = 5;
        private Animator characterAnimator;
        private SpriteRenderer mySprite;
        // Start is called before the first frame update
        void Awake()
        {
            characterAnimator = GetComponent<Animator>();
            mySprite = GetComponent<SpriteRenderer>();
        }
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.LeftArrow))   //如果长按左右箭头

            {
                print("right or left click");
                // When both arrows are held the right arrow wins, since the left branch runs only
                // when the right key is not held.
                if (Input.GetKey(KeyCode.RightArrow))                           //如果长按右箭头（向右移动）
                {

                    Move();
                    // flipX false keeps the sprite facing right; the left branch mirrors it.
                    mySprite.flipX = false;

                }
                else                                                            //不是右箭头就是左箭头（向左移动）
                {
                    Move(false);
                    mySprite.flipX = true;
                }
            }
            else //没有按住左右任意一个键
            {
                //调用动画层的bool参数，把它的数值修改为false
                characterAnimator.SetBool("move", false);
            }
        }

        public void Move(bool isRight = true)
        {
            float newX;
            if (isRight)
            {
                // Scaling by Time.deltaTime makes speed a per-second rate: at speed 5 and a 0.02 s
                // frame, x grows by 0.1.
                newX = Time.deltaTime * speed + transform.localPosition.x;
            }
            else
            {
                newX = -Time.deltaTime * speed + transform.localPosition.x;
            }
            this.transform.localPosition = new Vector3(newX, transform.localPosition.y, transform.localPosition.z);

            characterAnimator.SetBool("move", true);
        }

    }
}
