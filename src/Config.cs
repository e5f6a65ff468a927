/*
 * Holds string keys as public constants and keeps a single Config across scene loads. Awake stores
 * the first instance in a static field. A later copy, such as one in a newly loaded scene,
 * destroys its own GameObject, so the first one stays.
 */
using UnityEngine;

public class Config : MonoBehaviour
{
    private static Config instance;
    public const string SEE_U_NEXT_WEEK = "global/fadeWhite";
    public const string SEE_U_NEXT_YEAR = "global/fadeWhite/forever";

    public const string CK_IS_GET_ALL_CARD = "CK_GetAllCard";

    public const string CK_IS_ENTER_CHOU_KA = "CK_enterChouka";

    public const string HAS_FINISH_CK = "CK_hasFinished";

    public const string HAS_FINISH_DXC = "DXC_hasFinished";

    public const string HAS_FINISH_BICYCLE = "hasFinishBasical"; //自行车章

    public const string HAS_FINISH_XIA_RI_FA_LANG = "hasFinishXiaRiFalang";

    public const string HAS_FINISH_DIG_FLOOR = "hasFinishDigFloor";

    public const string HAS_FINISH_STUDY = "hasFinishStudy"; //通关研究

    public const string STUDY_CONTROLLER = "Study_Controller";

    public const string TAG_GAME_CONTROLLER = "GameController"; //每个关卡的总控

    public const string TAG_DIC_CTRL = "DigCtrl";  //挖地的总控

    public const string FMOD_GLOBAL_MUSIC = "fmod_Global";

    public const string DIALOGUE_STUDY_END_SAD = "study_sadEnd";

    public const string DIALOGUE_STUDY_END_HAPPY = "study_happyEnd";
 
    private void Awake()
    {
        // The static field outlives scene loads, so only the first Config to wake becomes the
        // instance.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != null)
        {
            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(this.gameObject);
    }

}
