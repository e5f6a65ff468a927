/*
 * Moves the player one tile per up, down, left or right input, taken from either on-screen buttons
 * or named input buttons. Before each step it asks tileManager whether the target tile holds an
 * item, a monster or walkable ground. After a step, input is ignored for moveInterval seconds, and
 * the neighbour list is cleared so that trigger contacts can refill it by direction.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
namespace DXC{
public class DXCPlayerController : MonoBehaviour
{
    public float moveInterval = 0.5f;
    public bool isMove = false;
    public float moveTimer = 0;
    
    float speed =0.2f;
    public List<GameObject> triggerGoList;
    public TileManager tileManager;
    public Button upBtn,downBtn,leftBtn,rightBtn;
    // Start is called before the first frame update
    void Start()
    {
        ResetTrigger();
        tileManager.player = this;
        upBtn.onClick.AddListener(UpClcked);
        downBtn.onClick.AddListener(DownClcked);
        leftBtn.onClick.AddListener(LeftClcked);
        rightBtn.onClick.AddListener(RightClcked);
    }

    void UpClcked(){
        if(!isMove){
            UserOperate(Vector3Int.up);
        }
    }
    void DownClcked(){
        if(!isMove){
            UserOperate(Vector3Int.down);
        }
    }
    void LeftClcked(){
        if(!isMove){
            UserOperate(Vector3Int.left);
        }
    }
    void RightClcked(){
        if(!isMove){
            UserOperate(Vector3Int.right);
        }
    }
    // Update is called once per frame
    void Update()
    {
        // While a step cools down, Update returns before reading input; with moveInterval 0.5,
        // input counts again once 0.5 seconds of frame time have summed.
        if(isMove){
            moveTimer+= Time.deltaTime;
            if(moveTimer>=this.moveInterval){
                isMove = false;
            }else{
                return;
            }
        }
        if(Input.GetButtonUp("up")){
            UserOperate(Vector3Int.up);
        }
        if(Input.GetButtonUp("down")){
            UserOperate(Vector3Int.down);
        }
        if(Input.GetButtonUp("right")){
            UserOperate(Vector3Int.right);
        }
        if(Input.GetButtonUp("left")){
            UserOperate(Vector3Int.left);
        }
        
    }

    /// <summary>
    /// An item or monster in the target direction blocks the step, and the step happens only if
    /// CanWalk allows it.
    /// </summary>
    void UserOperate(Vector3Int direction){
        if(tileManager.HasItem(direction)){
            return;
        }
        if(tileManager.HasMonster(direction)){
            print("i hit monster");
            return;
        }
        if(tileManager.CanWalk(direction)){
            transform.position+=direction;
            ResetTrigger();
            isMove = true;
            moveTimer = 0;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        // Slots are 0 above, 1 below, 2 left and 3 right; a collider at (3,5) seen from (3,4)
        // gives offset y 1 and fills slot 0. The y tests come first, so a diagonal offset like
        // (1,1) also lands in slot 0, and offsets that are not ±1 fill nothing.
        var inDirection = collision.transform.position - transform.position;
        print(inDirection);
        if(Mathf.Approximately(inDirection.y,1)){
            triggerGoList[0] = collision.gameObject; 
            return;
        }
        if(Mathf.Approximately(inDirection.y,-1)){
            triggerGoList[1] = collision.gameObject; 
            return;
        }
        if(Mathf.Approximately(inDirection.x, -1f)){
            triggerGoList[2] = collision.gameObject; 
            return;
        }
        if(Mathf.Approximately(inDirection.x, 1f)){

            triggerGoList[3] = collision.gameObject; 
            return;
        }
    }

    void ResetTrigger(){
        triggerGoList = new List<GameObject>(){null,null,null,null};
    }

}
}
