/*
 * Activity card with a rest choice and an act choice. Rest posts a time cost and a strength gain;
 * act first checks current strength and mood from PlayerDataController and refuses with an info
 * message when either is too low, otherwise it posts time, strength and mood costs. The button
 * labels are built from the same numbers.
 */
using UnityEngine;

namespace STUDY
{
    [CreateAssetMenu(fileName = "Data", menuName = "Study/playCard", order = 2)]
    public class PlayCard : CardObject
    {

        [Header("left value")]
        public int restAddStregth;

        public int resetSubTime;

        [Header("right value")]
        public int subTime;
        public int subStrength;
        public int subMood;



        private void Awake()
        {
            Debug.Log("awake");
        }
        private new void OnEnable()
        {
            Debug.Log("on enabled");

            base.OnEnable();
            // Sets the category CoreImageUI uses to pick the play layout.
            category = CARD_CATEGORY.Play;

        }


        public override void LeftBtnClick()
        {
            Debug.Log("left Button click");
            CheckActive();

            // Time is negated by hand to match SubTimeSignal: resetSubTime 2 posts -2.
            EventManager.Instance.PostNotification(EVENT_TYPE.OPERATE_TIME, this, new PassInt(-resetSubTime));
            EventManager.Instance.PostNotification(EVENT_TYPE.OPERATE_STRENGTH, this, new PassInt(restAddStregth));
        }

        public override bool RightBtnClick()
        {
            Debug.Log("right Button click");
            CheckActive();
            // The check uses <=, so the action needs strictly more than its cost: with Strength 10
            // and subStrength 10 it is refused. Strength is checked first, so at most one message
            // appears.
            if (dataController.Strength <= subStrength)
            {
                SendInfoSignal("体力不足");
                // Returning false keeps the card on screen, since CardController advances only on
                // true.
                return false;
            }
            else if (dataController.Mood <= subMood)
            {
                SendInfoSignal("心情不足");
                return false;
            }

            SubTimeSignal(subTime);
            OperateStrengthSignal(-subStrength);
            OpeateMoodSignal(-subMood);
            return true;


        }

        public override string GetLeftBtnDesc()
        {
            return string.Format("休息\n 时间消耗 {0} , 体力回复 {1}", resetSubTime.ToString(), restAddStregth);
        }
        public override string GetRightBtnDesc()
        {
            string tmpStr = rightBtnDesc + "\n";
            // A zero or negative time cost is left out of the label.
            if (subTime > 0)
            {
                tmpStr += string.Format("消耗时间 {0}。", subTime);
            }

            // A cost of 0 or less is shown as a gain of its absolute value: subStrength -5 reads
            // 体力 ↑ 5, and OperateStrengthSignal(5) then raises strength.
            if (subStrength > 0)
            {
                tmpStr += string.Format("体力 ↓ {0}", subStrength);
            }
            else
            {
                tmpStr += string.Format("体力 ↑ {0}", Mathf.Abs(subStrength));
            }

            if (subMood > 0)
            {
                tmpStr += string.Format("心情 ↓ {0}", subMood);
            }
            else
            {
                tmpStr += string.Format("心情 ↑ {0}", Mathf.Abs(subMood));
            }

            return tmpStr;
        }

    }

}
