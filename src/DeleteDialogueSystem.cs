using UnityEngine;
using UnityEngine.SceneManagement;

public class DeleteDialogueSystem : MonoBehaviour
{
    private const int HomeScene = 13;
    private const int NoScene = 0;

    public GameObject settingBtn;

    private void Start()
    {
        // Objects carried over from stages are found by tag and destroyed; a tag with no object is
        // skipped.
        GameObject d = GameObject.FindWithTag("DialogueSystem");
        if (d != null)
        {
            Destroy(d);
        }

        GameObject g = GameObject.FindWithTag("DXC_CutScene");
        if (g != null)
        {
            Destroy(g);
        }

        GameObject f = GameObject.FindWithTag("Canvas_Update");
        print(f);
        GameObject pg = GameObject.FindWithTag("player_instance");
        if (f != null)
        {
            Destroy(f);
        }
        if (pg != null)
        {
            Destroy(pg);
        }
        
        
        if (PlayerPrefs.GetInt("reload_scene") == HomeScene)
        {
            // Cleared before reloading, so the next run of this check does not reload again.
            PlayerPrefs.SetInt("reload_scene", NoScene);
            // Assumes an object tagged homeSetting exists; all of its children are switched on.
            GameObject setting = GameObject.FindWithTag("homeSetting").gameObject;
            for (int i = 0;i < setting.transform.childCount;i++)
            {
                setting.transform.GetChild(i).gameObject.SetActive(true);
            }
            SceneManager.LoadScene(HomeScene);
        }
    }

    private void Update()
    {
        
    }
}
