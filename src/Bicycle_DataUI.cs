/*
 * Tracks the bicycle stage's coin and step counts and redraws them every frame as a coin text such
 * as 3/10, a steps-left label, a slider and a shake flag in a PlayMaker FSM. Update only displays
 * the values; they change through the public fields and SetCurrentCoins.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bicycle_DataUI : MonoBehaviour
{
    public int currentCoins = 0;
    public Text currentCoinsText;
    public int coinsLeft = 40;
    public Text coinsLeftText;
    public int totalCoins = 40;
    public int stepsLeft = 10;
    public int totalSteps = 20;
    public Text stepsLeftText;
    public Slider slider;
    public PlayMakerFSM shakeCtlFsm;
    public int targetConis =10;

    // Start is called before the first frame update
    void Start()
    {
        // Overwrites the inspector value of stepsLeft, so with the defaults it starts at 20, not
        // 10, and the slider spans 0 to 20.
        stepsLeft = totalSteps;
        slider.maxValue = totalSteps;
    }

    // Update is called once per frame
    void Update()
    {
        currentCoinsText.text = string.Format("{0}/{1}",currentCoins,targetConis);
        stepsLeftText.text = string.Format("剩余{0}步", stepsLeft);
        slider.value = stepsLeft;
        // Shaking turns on below five steps: at 5 isShake is false, at 4 it is true.
        if(stepsLeft>=5)
        {
            shakeCtlFsm.FsmVariables.GetFsmBool("isShake").Value = false;
        }
        else if (stepsLeft < 5)
        {
            shakeCtlFsm.FsmVariables.GetFsmBool("isShake").Value = true;
        }

    }

    public void SetCurrentCoins(int count)
    {
        // Adds rather than replaces, so a negative count removes coins.
        currentCoins = currentCoins + count;
    }
}
