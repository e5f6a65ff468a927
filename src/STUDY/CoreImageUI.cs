/*
 * Renders the central card view from a CardObject: Init writes the name, hides the novel panel and
 * the bottom bar, then picks one builder by category. Each builder re-enables only the parts its
 * card type uses and sets the main image sprite.
 */
using UnityEngine;
using UnityEngine.UI;

namespace STUDY
{
    public class CoreImageUI : MonoBehaviour
    {
        public Text cardNameText;

        public GameObject bottomGo;
        public Text unlockText;
        public Text durationText;

        public Image cardImage;

        [Header("novel card")]
        public GameObject novelCardGo;



        // Start is called before the first frame update
        void Start()
        {

        }

        public void Init(CardObject inCard)
        {

            cardNameText.text = inCard.cardName;
            InActiveAll();
            // The cast relies on category matching the concrete subclass; a category outside these
            // three leaves only the name shown with both panels hidden.
            switch (inCard.category)
            {
                case CARD_CATEGORY.Study:

                    StudyCardBuild((StudyCard)inCard);
                    break;
                case CARD_CATEGORY.Play:

                    PlayCardBuild((PlayCard)inCard);
                    break;

                case CARD_CATEGORY.Novel:
                    NovelCardBuild((NovelCard)inCard);
                    break;

            }

        }

        public void InActiveAll()
        {
            novelCardGo.SetActive(false);

            bottomGo.SetActive(false);
        }

        public void NovelCardBuild(NovelCard card)
        {
            novelCardGo.SetActive(true);

            // GetComponentInChildren checks novelCardGo itself before its children and takes the
            // first Text it finds.
            novelCardGo.GetComponentInChildren<Text>().text = card.dialogueString;

            cardImage.sprite = card.avtorSpr;
        }
        public void PlayCardBuild(PlayCard card)
        {
            bottomGo.SetActive(false);
            // Clearing the sprite keeps a previous novel card's avatar from staying on screen.
            cardImage.sprite = null;
        }
        public void StudyCardBuild(StudyCard card)
        {
            bottomGo.SetActive(true);
            unlockText.text = card.unlock.ToString();
            durationText.text = card.duration.ToString();
            cardImage.sprite = null;
        }
    }
}
