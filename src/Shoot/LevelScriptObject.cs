/*
 * Per-level settings asset, created from the Shoot/levelConfig menu and read by LevelController
 * and PlayerManager.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using Sirenix.Serialization;

namespace Shoot
{
    [CreateAssetMenu(fileName = "newLevelConfig", menuName = "Shoot/levelConfig")]
    public class LevelScriptObject : SerializedScriptableObject
    {
        public int index;

        public float buildEnemyGap;

        public int enemyNum;
        public List<int> enemyIndexList;
        /// <summary>
        /// 0 means no boss; otherwise a 1-based generator ID.
        /// </summary>
        public int bossIndex;

        public int getMoney;

        public string dialogueString;

        private void Start()
        {


        }

    }

}
