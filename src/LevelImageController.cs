/*
 * Shows or hides six level markers from saved completion flags: each time the component is
 * enabled, it reads one PlayerPrefs integer per level and treats exactly 1 as finished. Levels one
 * to five toggle only their Image component, so those objects stay active; level six toggles its
 * whole GameObject instead.
 */
using UnityEngine;
using UnityEngine.UI;


public class LevelImageController : MonoBehaviour
{


    public GameObject level1ImgGo;
    public GameObject level2ImgGo;
    public GameObject level3ImgGo;
    public GameObject level4ImgGo;
    public GameObject level5ImgGo;
    public GameObject level6ImgGo;


    // Start is called before the first frame update
    void Start()
    {
        // OnEnable already runs before Start on the first activation, so this repeats the same
        // refresh once more.
        OnEnable();
    }
    private void OnEnable() {
        print(string.Format("@@@@ the value short name is : {0} ",PlayerPrefs.GetInt("hasFinishBasical")));
        // GetInt returns 0 for a missing key, so a level never saved stays hidden; any value other
        // than 1, such as 2, also hides it.
        if(PlayerPrefs.GetInt("hasFinishBasical")==1){
            //active
            level1ImgGo.GetComponent<Image>().enabled = true;
        }
        else{
            //deactive
            level1ImgGo.GetComponent<Image>().enabled = false;
        }

        if(PlayerPrefs.GetInt("DXC_hasFinished")==1){
            //active
            level2ImgGo.GetComponent<Image>().enabled = true;
        }
        else{
            //deactive
            level2ImgGo.GetComponent<Image>().enabled = false;
        }

        if (PlayerPrefs.GetInt("CK_hasFinished") == 1)
        {
            //active
            level3ImgGo.GetComponent<Image>().enabled = true;
        }
        else
        {
            //deactive
            level3ImgGo.GetComponent<Image>().enabled = false;
        }

        if (PlayerPrefs.GetInt("hasFinishXiaRiFalang") == 1)
        {
            //active
            level4ImgGo.GetComponent<Image>().enabled = true;
        }
        else
        {
            //deactive
            level4ImgGo.GetComponent<Image>().enabled = false;
        }

        if (PlayerPrefs.GetInt("hasFinishDigFloor") == 1)
        {
            //active
            level5ImgGo.GetComponent<Image>().enabled = true;
        }
        else
        {
            //deactive
            level5ImgGo.GetComponent<Image>().enabled = false;
        }


        // Unlike the first five, this deactivates the whole object, which also hides its children
        // and stops its scripts.
        if (PlayerPrefs.GetInt("hasFinishStudy") == 1)
        {
            //active
            level6ImgGo.SetActive(true);
        }
        else
        {
            //deactive
            level6ImgGo.SetActive(false);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
