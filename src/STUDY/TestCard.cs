/*
 * A simpler card than StudyCard, with the same rest and use logic but no durability or unlock
 * counters. The left button spends resetSubTime and gives back restAddStregth through signal
 * methods. The right button checks that strength and mood are strictly greater than their costs,
 * then spends them and raises the lesson named by category. A refused use is only logged, with no
 * info message.
 */
using UnityEngine;

namespace STUDY {
    [CreateAssetMenu(fileName = "Data", menuName = "Study/testCard", order = 2)]
    public class TestCard : CardObject {
        [Header("left value")]
        public int restAddStregth;
        public int resetSubTime;

        [Header("right value")]
        public int subTime;
        public int subStrength;
        public int subMood;
        public LESSION_CATEGORY category;
        public int lessionAddValue;
        // Use this for initialization
        void Awake() {
            Debug.Log("awake");
        }

        void OnEnable() {
            Debug.Log("on enabled");
            // Unlike StudyCard, this card sets no card category before base.OnEnable runs.
            base.OnEnable();
        }

        public override void LeftBtnClick() {

            Debug.Log("left Button click");
            CheckActive();

            // Here the rest time goes through SubTimeSignal, which negates it, while StudyCard
            // posts the time event directly; both negate resetSubTime.
            SubTimeSignal(resetSubTime);
            OperateStrengthSignal(restAddStregth);
        }

        // 卡片被使用
        public override bool RightBtnClick() {
            Debug.Log("right Button click");
            CheckActive();
            // 先检测自身这件事的属性消耗是否能够满足
            if (dataController.Strength <= subStrength) {
                Debug.Log("without enough strength");
                return false;
            }
            if (dataController.Mood <= subMood) {
                Debug.Log("心情不够");
                return false;
            }
            // 检测到可以满足直接结算
            SubTimeSignal(subTime);
            OperateStrengthSignal(-subStrength);
            OpeateMoodSignal(-subMood);
            // The lesson signal is skipped when category is NULL.
            if (category != LESSION_CATEGORY.NULL) {
                OperateLessionSignal(category, lessionAddValue);
            }
            return true;

        }

        public override string GetLeftBtnDesc() {
            return string.Format("休息\n 时间消耗 {0} , 体力回复 {1}", resetSubTime.ToString(), restAddStregth);
        }

        /// <summary>
        /// The description is only rightBtnDesc followed by a newline; the costs are not listed.
        /// </summary>
        public override string GetRightBtnDesc() {
            return rightBtnDesc + "\n";
        }

    }
}
