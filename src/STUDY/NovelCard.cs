/*
 * Dialogue card with two text choices: either button can queue one extra card by its cardIndex,
 * optionally append the starter deck, and then takes itself out of rotation. An index of 0 means
 * no follow-up card. The right choice always returns true, so CardController always advances.
 */
using UnityEngine;

namespace STUDY
{
    [CreateAssetMenu(fileName = "Data", menuName = "Study/novelCard", order = 3)]

    public class NovelCard : CardObject
    {
        [TextArea]
        public string dialogueString;

        [TextArea]
        public string leftBtnString;

        [TextArea]
        public string rightBtnString;


        [Header("【左】")]
        public int addCardIndexLeft;
        [Header("【右】")]
        public int addCardIndexRight;


        [Header("avtor")]
        public Sprite avtorSpr;

        public bool isInitCardStak;

        /// <summary>
        /// Hides the base OnEnable; Unity calls this one when the asset loads, setting the category
        /// CoreImageUI switches on.
        /// </summary>
        public new void OnEnable()
        {
            category = CARD_CATEGORY.Novel;
        }



        public override void LeftBtnClick()
        {
            CheckActive();
            // Starter cards are appended before the follow-up, so the follow-up lands after them
            // in the draw list.
            CheckAddStack();
            if (addCardIndexLeft != 0)
            {
                AddCardNext(addCardIndexLeft);
            }

            // Clears CardController.currentCard, so this card never reaches the discard list and
            // is never reshuffled.
            RemoveCard();

        }

        public override bool RightBtnClick()
        {
            CheckActive();
            CheckAddStack();
            if (addCardIndexRight != 0)
            {
                AddCardNext(addCardIndexRight);
            }

            RemoveCard();

            return true;
        }



        public void AddCardNext(int inIndex)
        {
            cardController.AddCard(cardController.GetCardFromAllCardByName(inIndex), 0);

        }

        public void RemoveCard()
        {
            cardController.RemoveCard(this);

        }

        public void CheckAddStack()
        {
            if (isInitCardStak)
            {
                cardController.AddInitStack();
            }


        }

        public  override string GetLeftBtnDesc()
        {
            return leftBtnString;
        }

        public override string GetRightBtnDesc()
        {
            return rightBtnString;
        }
    }
}
