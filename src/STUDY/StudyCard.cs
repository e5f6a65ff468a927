/*
 * A card asset for the study game. The left button rests: it gives back strength and costs time.
 * The right button first checks that strength and mood cover its costs, then spends time, strength
 * and mood and may raise one lesson value. OnEnable loads two use counters from the inspector, and
 * each successful right click counts both down. When the durability counter reaches zero the card
 * removes itself from the deck. When the unlock counter reaches zero another card is added. Time
 * and strength for resting are posted straight to EventManager, while the right button goes
 * through signal methods such as SubTimeSignal.
 */
using UnityEngine;

namespace STUDY {
    [CreateAssetMenu(fileName = "Data", menuName = "Study/studyCard", order = 1)]
    public class StudyCard : CardObject {


        /// <summary>
        /// Rest values: restAddStregth is the strength gained by resting, and resetSubTime is the
        /// time it costs, which is posted negated.
        /// </summary>
        [Header("left value")]
        public int restAddStregth;
        public int resetSubTime;

        /// <summary>
        /// Use costs. Strength and mood must be strictly greater than subStrength and subMood for a
        /// use to go through. A negative cost gives that stat back instead, because the amount is
        /// sent negated.
        /// </summary>
        [Header("right value")]
        public int subTime;
        public int subStrength;
        public int subMood;
        public LESSION_CATEGORY lessionCategory;
        public int lessionAddValue;

        [Header("耐久")]
        public int setDuration = 5;

        [Header("解锁")]
        public int setUnlock = 3;

        public int unlockCardIndex;

        [HideInInspector]
        public int duration;

        [HideInInspector]
        public int unlock;
        // Use this for initialization
        void Awake() {
            Debug.Log("awake");
        }

        /// <summary>
        /// Both counters are reset every time the asset is enabled. The card category is assigned
        /// before base.OnEnable runs.
        /// </summary>
        void OnEnable() {
            Debug.Log("on enabled");
            category = CARD_CATEGORY.Study;
            base.OnEnable();
            duration = setDuration;
            unlock = setUnlock;
        }

        public override void LeftBtnClick() {

            Debug.Log("left Button click");
            CheckActive();


            // Example: with resetSubTime 2 and restAddStregth 10, the time event carries -2 and
            // the strength event carries +10.
            EventManager.Instance.PostNotification(EVENT_TYPE.OPERATE_TIME, this, new PassInt(-resetSubTime));

            EventManager.Instance.PostNotification(EVENT_TYPE.OPERATE_STRENGTH, this, new PassInt(restAddStregth));
        }

        // 卡片被使用
        public override bool RightBtnClick() {
            Debug.Log("right Button click");
            CheckActive();
            // 先检测自身这件事的属性消耗是否能够满足
            if (dataController.Strength <= subStrength) {
                SendInfoSignal("体力不足");
                return false;
            }
            if (dataController.Mood <= subMood) {
                SendInfoSignal("心情不足");
                return false;
            }
            // 检测到可以满足直接结算
            SubTimeSignal(subTime);
            OperateStrengthSignal(-subStrength);
            OpeateMoodSignal(-subMood);
            if (lessionCategory != LESSION_CATEGORY.NULL) {
                OperateLessionSignal(lessionCategory, lessionAddValue);
            }
            // 耐久
            if (duration > 0) {
                duration--;
                if (duration <= 0) {
                    var tip = string.Format("耐久降低为0，移除卡牌 {0}", this.cardName);
                    SendInfoSignal(tip);
                    cardController.RemoveCard(this);

                }
            }
            // 解锁
            if (unlock > 0) {
                unlock--;
                if (unlock <= 0) {
                    // get card from all cards by index;
                    var card = cardController.GetCardFromAllCardByName(unlockCardIndex);

                    var tip = string.Format("解锁卡牌并加入卡组 {0}", card.cardName);
                    SendInfoSignal(tip);
                    cardController.AddCard(card);
                }
            }

            return true;

        }
        public override string GetLeftBtnDesc() {
            return string.Format("休息\n 时间消耗 {0} , 体力回复 {1}", resetSubTime.ToString(), restAddStregth);
        }

        /// <summary>
        /// Builds one line per cost. The time line appears only when subTime is positive. A
        /// positive cost is shown with a down arrow, and zero or a negative cost with an up arrow
        /// and its absolute value, so subStrength -3 reads "↑ 3". The lesson line depends only on
        /// lessionAddValue being above 0.
        /// </summary>
        public override string GetRightBtnDesc() {
            string tempStr = rightBtnDesc + "\n";
            if (subTime > 0) {
                tempStr += string.Format("消耗时间 {0}。\n", subTime);
            }
            if (subStrength > 0) {
                tempStr += string.Format("体力 ↓ {0} \n", subStrength);
            } else {
                tempStr += string.Format("体力 ↑ {0} \n", Mathf.Abs(subStrength));
            }
            if (subMood > 0)
                tempStr += string.Format("心情 ↓ {0} \n", subMood);
            else {
                tempStr += string.Format("心情 ↑ {0} \n", Mathf.Abs(subMood));
            }
            if (lessionAddValue > 0) {
                tempStr += string.Format(" {0} ↑ {1}", lessionCategory.ToFriendlyString(), lessionAddValue);
            }
            return tempStr;
        }
    }

}
