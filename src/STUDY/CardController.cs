/*
 * Runs the study-mode card deck: on Start it wires the two buttons, loads every CardObject asset
 * under Resources/Study/cards into a lookup list, and draws the first card. Drawing takes the head
 * of myCurrentCardList, shows it through CoreImageUI and relabels both buttons; when that list is
 * empty, the discard list is shuffled and becomes the draw list. A button press runs the card's
 * click handler, then the shown card goes to the discard list unless RemoveCard cleared it, and
 * the next card is drawn.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace STUDY
{
    public class CardController : MonoBehaviour
    {


        [Header("Scripts")]
        public CoreImageUI myCoreCardImage;

        [Header("UI")]
        public Button leftBtn;
        public Button rightBtn;

        [Header("Data")]
        public List<CardObject> myCurrentCardList;
        public List<CardObject> myStackCardList;
        public List<CardObject> myCardTrashList;
        public GameObject currentCardGo;
        public CardObject currentCard;
        public List<CardObject> initGamePlayCardList;
        public List<CardObject> theAllCard;
        // Start is called before the first frame update


        private void Start()
        {



            leftBtn.onClick.AddListener(() =>
            {
                // The left choice always advances, whatever the card's handler does.
                PlayerClicked(false);

            });
            rightBtn.onClick.AddListener(() =>
            {
                PlayerClicked(true);

            });
            // The lookup list must be filled before any card handler calls
            // GetCardFromAllCardByName.
            LoadAllCard();
            LoadNextCard();
        }





        void LoadAllCard()
        {
            CardObject[] tmp = Resources.LoadAll<CardObject>("Study/cards");
            theAllCard = new List<CardObject>();
            for (int i = 0; i < tmp.Length; i++)
            {

                theAllCard.Add(tmp[i]);
            }
        }

        public void AddInitStack()
        {
            // Appends the inspector-assigned starter cards at the end of the draw list; each call
            // appends another copy of the set.
            myCurrentCardList.AddRange(initGamePlayCardList);
        }

        public CardObject GetCardFromAllCardByName(int index)
        {
            // Find returns the first card whose cardIndex matches the given number.
            CardObject tmp = theAllCard.Find(x => x.cardIndex == index);
            print(string.Format("@@@@ the value short name is : {0} ", tmp.cardName));
            return tmp;

        }
        public void LoadNextCard()
        {
            if (myCurrentCardList.Count <= 0)
            {
                Debug.Log("there is no card, my currentCardList = 0");
                IListExtensions.Shuffle(myCardTrashList);
                // The draw list now is the shuffled discard list object itself, so a fresh discard
                // list is needed to keep later discards out of the draw pile.
                myCurrentCardList = myCardTrashList;
                myCardTrashList = new List<CardObject>();
            }
            currentCard = myCurrentCardList[0];
            myCurrentCardList.RemoveAt(0);
            myCoreCardImage.Init(currentCard);

            leftBtn.GetComponentInChildren<Text>().text = currentCard.GetLeftBtnDesc();
            rightBtn.GetComponentInChildren<Text>().text = currentCard.GetRightBtnDesc();
        }


        public void AddCard(CardObject inCard, int position = 0)
        {
            print(string.Format("@@@@ the value inset to cardList is : {0} ", inCard.cardName));

            // Appends at the end, so the card is drawn after every card already queued.
            myCurrentCardList.Add(inCard);
        }

        public void RemoveCard(CardObject inCard)
        {
            // Clearing currentCard makes AfterPlayerClicked skip the discard step, so the card
            // leaves the rotation for good.
            currentCard = null;
        }

        public void PlayerClicked(bool isRight)
        {

            if (isRight)
            {


                // The right choice advances only when the card accepts it; on false the same card
                // stays on screen.
                if (currentCard.RightBtnClick())
                {
                    AfterPlayerClicked();

                }
            }
            else
            {
                currentCard.LeftBtnClick();
                AfterPlayerClicked();
            }




        }

        public void AfterPlayerClicked()
        {
            if (currentCard != null)
            {
                myCardTrashList.Add(currentCard);
            }
            LoadNextCard();
        }




    }
}
