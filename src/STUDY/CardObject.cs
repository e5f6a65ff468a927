using UnityEngine;

namespace STUDY
{
    /// <summary>
    /// Card asset base. Controllers found by CheckActive are cached on the asset, and every use of
    /// the same asset shares them.
    /// </summary>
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

        /// <summary>
        /// The default left choice does nothing. The default right choice returns false, which
        /// CardController treats as a refused choice.
        /// </summary>
        public virtual void LeftBtnClick()
        {

        }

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

        /// <summary>
        /// Looks up both controllers through the Study_Controller tag, and throws if no object has
        /// that tag. Only a null dataController triggers the lookup.
        /// </summary>
        protected void CheckActive()
        {
            if (dataController == null)
            {
                GameObject tmp = GameObject.FindWithTag("Study_Controller");
                cardController = tmp.GetComponent<CardController>();
                dataController = tmp.GetComponent<PlayerDataController>();
            }

        }

        /// <summary>
        /// Time is always sent negated. Strength and mood pass their sign unchanged, so callers
        /// negate costs themselves.
        /// </summary>
        public void SubTimeSignal(int inTime)
        {
            PassInt tmp = new PassInt(-inTime);
            EventManager.Instance.PostNotification(EVENT_TYPE.OPERATE_TIME, this, tmp);
        }

        public void OperateStrengthSignal(int inStrength)
        {
            PassInt tmp = new PassInt(inStrength);
            EventManager.Instance.PostNotification(EVENT_TYPE.OPERATE_STRENGTH, this, tmp);
        }

        public void OpeateMoodSignal(int inMood)
        {
            PassInt tmp = new PassInt(inMood);
            EventManager.Instance.PostNotification(EVENT_TYPE.OPERATE_MOOD, this, tmp);
        }


        public void OperateLessionSignal(LESSION_CATEGORY category, int inValue)
        {
            PassLessionValue tmp = new PassLessionValue(category, inValue);
            EventManager.Instance.PostNotification(EVENT_TYPE.OPERATE_LESSION, this, tmp);
        }
        public void SendInfoSignal(string inStr)
        {
            PassString tmp = new PassString(inStr);
            EventManager.Instance.PostNotification(EVENT_TYPE.SHOW_INFO, this, tmp);

        }
    }
}
