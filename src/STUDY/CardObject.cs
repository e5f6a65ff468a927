/*
 * Base ScriptableObject for a study-mode card: holds index, category, name and button texts, and
 * defines virtual click and label hooks that do nothing until a subclass overrides them.
 * Subclasses call CheckActive before touching the controllers, which looks them up from the object
 * tagged Config.STUDY_CONTROLLER. The signal helpers turn game-state changes into EventManager
 * notifications wrapped in Pass objects, so a card never edits player data directly.
 */
using UnityEngine;

namespace STUDY
{
    public class CardObject : ScriptableObject
    {
        public int cardIndex;
        [HideInInspector]
        public CARD_CATEGORY category;

        public string cardName;


        public string leftBtnDesc;
        public string rightBtnDesc;
        [HideInInspector]
        public CardController cardController;
        [HideInInspector]
        public PlayerDataController dataController;

        public void OnEnable()
        {

        }

        public void OnCreated()
        {
            Debug.Log("base on created ");

        }

        public virtual void LeftBtnClick()
        {

        }

        /// <summary>
        /// Returning false tells CardController not to discard the card or draw the next one.
        /// </summary>
        public virtual bool RightBtnClick()
        {
            return false;
        }


        public virtual string GetLeftBtnDesc()
        {
            return "";
        }

        public virtual string GetRightBtnDesc()
        {
            return "";
        }

        protected void CheckActive()
        {
            // The lookup runs only while dataController is unset; after that both cached
            // references are reused.
            if (dataController == null)
            {
                GameObject controllerGo = GameObject.FindWithTag(Config.STUDY_CONTROLLER);
                cardController = controllerGo.GetComponent<CardController>();
                dataController = controllerGo.GetComponent<PlayerDataController>();
            }

        }

        public void SubTimeSignal(int inTime)
        {
            // The time is negated here, so callers pass a positive cost: SubTimeSignal(3) posts
            // -3.
            EventManager.Instance.PostNotification(EVENT_TYPE.OPERATE_TIME, this, new PassInt(-inTime));
        }

        public void OperateStrengthSignal(int inStrength)
        {
            // Unlike the time helper, strength and mood values are posted as given, so callers
            // negate costs themselves.
            EventManager.Instance.PostNotification(EVENT_TYPE.OPERATE_STRENGTH, this, new PassInt(inStrength));
        }

        public void OpeateMoodSignal(int inMood)
        {
            EventManager.Instance.PostNotification(EVENT_TYPE.OPERATE_MOOD, this, new PassInt(inMood));
        }


        public void OperateLessionSignal(LESSION_CATEGORY category, int inValue)
        {
            EventManager.Instance.PostNotification(EVENT_TYPE.OPERATE_LESSION, this, new PassLessionValue(category, inValue));
        }
        public void SendInfoSignal(string inStr)
        {
            EventManager.Instance.PostNotification(EVENT_TYPE.SHOW_INFO, this, new PassString(inStr));

        }
    }
}
