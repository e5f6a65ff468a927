/*
 * Tracks the player's floor and reports what lies in a neighbouring grid cell. ChangeStair changes
 * the floor number, looks up that floor's monster, item and wall tilemaps by name under its parent
 * object, shows only that parent, scans for stair tiles and puts the player on the stair that
 * matches the direction. HasItem, HasMonster and CanWalk turn an offset into a cell through
 * GetTargetPos and react to what is there. HasMonster remembers the cell so the monster tile can
 * be cleared when BATTLE_SUCCESS arrives.
 */
using PixelCrushers.DialogueSystem;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

namespace DXC
{
    /// <summary>
    /// Reads the active floor's tilemaps. direction is an offset from the player's cell; the
    /// Has/CanWalk methods check that cell.
    /// </summary>
    public class TileManager : MonoBehaviour, IListener
    {
        public Tilemap wallTileMap;
        public Tilemap levelWallTileMap;
        public Tilemap levelMonsterMap;
        public Tilemap levelItemMap;
        public Tilemap levelNPCMap;
        public DXCPlayerController player;
        public int currentFloor;
        /// <summary>
        /// The setter also rewrites the floor label; writing the field directly skips that.
        /// </summary>
        public int CurrentFloor { get => currentFloor; set { currentFloor = value; floorText.text = "第"+ currentFloor.ToString() +"层"; } }

        //记录要删除的敌人的位置
        private Vector3Int currentMonseterLoc;
        /// <summary>
        /// Entry n-1 holds floor n and needs children named "n_monsterTile", "n_itemTile" and
        /// "n_wallTile".
        /// </summary>
        public List<GameObject> floorGameObjectList;
        public TileBase upStairTile;
        public TileBase downStairTile;
        public Vector3Int upStairPos;
        public Vector3Int downStairPos;
        public Text floorText;

        // Start is called before the first frame update
        void Start()
        {
            // Starting at 0 lets the following ChangeStair move to floor 1, where the player keeps
            // the position it already has.
            currentFloor = 0;
            ChangeStair();
            EventManager.Instance.AddListener(EVENT_TYPE.BATTLE_SUCCESS, this);
        }

        /// <summary>
        /// Stairs and NPCs return true; pickups, other objects and empty cells return false.
        /// </summary>
        public bool HasItem(Vector3Int direction)
        {
            //岩タイル情報を取得する
            var targetPos = GetTargetPos(direction);
            // GetInstantiatedObject gives the GameObject the tilemap spawned for the tile in that
            // cell, or null when there is none.
            var tmpObj = levelItemMap.GetInstantiatedObject(targetPos);
            if (tmpObj != null)
            {
                //アイテム取得ロジック
                //アイテムに値を入れて 削除する $ 人物の情報初期化とスクリーニングと表示
                //アイテムの判斷
                if (tmpObj.GetComponent<IItemBase>() != null)
                {
                    //need to delete the item
                    tmpObj.GetComponent<IItemBase>().GetItem();
                    // Clearing the tile removes the pickup, so it is collected only once.
                    levelItemMap.SetTile(targetPos, null);
                    return false;
                }
                else if(tmpObj.GetComponent<Stairs>() != null)
                {
                    if (tmpObj.GetComponent<Stairs>().upStaris)
                    {
                        ChangeStair(true);
                    }
                    else
                    {
                        ChangeStair(false);
                    }
                    return true;
                }
                else if (tmpObj.GetComponent<NPCBase>() != null)
                {
                    tmpObj.GetComponent<NPCBase>().Talk();
                    return true;
                }
            }
            print("did not find item");
            return false; 
        }

        public void ChangeStair(bool isUp = true)
        {
            if (isUp)
            {
                // Going up from floor 2 gives 3, which loads floorGameObjectList[2] and children
                // such as "3_itemTile".
                CurrentFloor += 1;
            }
            else
            {
                CurrentFloor -= 1;
            }
            //初始化所有信息
            //设置下个楼层的触发的地点

            //切换到当前楼层的信息
            var tmpParentObj = floorGameObjectList[currentFloor-1];
            var monsterStr = (currentFloor).ToString() + "_monsterTile";
            var itemTile = (currentFloor).ToString() + "_itemTile";
            var wallTile = (currentFloor).ToString() + "_wallTile";
            levelMonsterMap = tmpParentObj.transform.Find(monsterStr).gameObject.GetComponent<Tilemap>();
            levelItemMap = tmpParentObj.transform.Find(itemTile).gameObject.GetComponent<Tilemap>();
            levelWallTileMap = tmpParentObj.transform.Find(wallTile).gameObject.GetComponent<Tilemap>();
            // Hiding every floor and then showing the current one leaves exactly one floor active.
            floorGameObjectList.ForEach(x =>{ x.SetActive(false);});
            tmpParentObj.SetActive(true);

            FindStairsTile();
            if (isUp)
            {
                if (CurrentFloor == 1)
                {
                    return;
                }
                // Coming up puts the player on the new floor's down stair; going down puts it on
                // the up stair.
                player.transform.localPosition = levelItemMap.CellToLocal(this.downStairPos);
            }
            else
            {
                player.transform.localPosition = levelItemMap.CellToLocal(this.upStairPos);
            }
            
        }

        public void FindStairsTile()
        {
            upStairTile = null;
            downStairTile = null;
            print($"@@@@ the value used tile count name is : {levelItemMap.GetUsedTilesCount()} ");
            // Only cells with x and y from -9 to 8 are searched. If several tiles share a name the
            // last one found wins, and if a floor has none, the position from the previous floor
            // is kept.
            for (int i = -9; i < 9; i++)
            {
                for (int j = -9; j < 9; j++)
                {
                    var tmpPos = new Vector3Int(i, j, 0);
                    var tmpTileBase = levelItemMap.GetTile(tmpPos);
                    if (tmpTileBase != null)
                    {
                        print($"@@@@ the value short name is : {tmpTileBase.name} ");
                        if (tmpTileBase.name == "upStair")
                        {
                            upStairTile = tmpTileBase;
                            upStairPos = tmpPos;
                        }
                        if (tmpTileBase.name == "downStair")
                        {
                            downStairTile = tmpTileBase;
                            downStairPos = tmpPos;
                        }
                    }
                }
            }
        }

        public bool HasMonster(Vector3Int direction)
        {
            Vector3Int targetPos = GetTargetPos(direction);
            // The EnemyBase on the spawned object is sent with HIT_MONSTER.
            var tmpObj = levelMonsterMap.GetInstantiatedObject(targetPos);
            if (tmpObj != null)
            {
                //如果有敌人 从该地块直接显示敌人的cs文件
                var tmpEnemy = tmpObj.GetComponent<EnemyBase>();
                //敌人对象传递给 战斗脚本
                EventManager.Instance.PostNotification(EVENT_TYPE.HIT_MONSTER, this, tmpEnemy);
                //保存现在素材的位置 后续销毁
                currentMonseterLoc = targetPos;
                return true;
            }
            return false;
        }

        public bool CanWalk(Vector3Int direction)
        {
            Vector3Int targetPos = GetTargetPos(direction);
            // A cell is walkable only when neither the shared wall map nor the floor's wall map
            // has a tile there.
            var ret = wallTileMap.HasTile(targetPos) == false;
            var levelRet = levelWallTileMap.HasTile(targetPos) == false;

            return ret && levelRet;
        }

        /// <summary>
        /// The player's world position becomes a cell on the monster map, and the offset is added
        /// to it: a player in cell (2,3) with offset (1,0) targets (3,3), and that same cell is
        /// checked on every map.
        /// </summary>
        private Vector3Int GetTargetPos(Vector3Int direction)
        {
            //原生tileMap是依托世界坐标系的应该限制转坐标
            return levelMonsterMap.WorldToCell(player.transform.position) + direction;
        }

        public void OnEvent(EVENT_TYPE eventType, Component sender, Object param = null)
        {
            if (eventType == EVENT_TYPE.BATTLE_SUCCESS)
            {
                DestroyEnemy();
            }
        }

        private void DestroyEnemy()
        {
            print($"@@@@ the value short name is : {currentMonseterLoc} ");
            // Only the cell stored by the latest HasMonster hit is cleared.
            levelMonsterMap.SetTile(this.currentMonseterLoc, null);
        }
    }
}
