/*
 * On scene start, destroys leftover objects found by tag. When the PlayerPrefs key reload_scene
 * holds 13, it clears the key, activates every child of the homeSetting object and loads scene 13.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DeleteDialogueSystem : MonoBehaviour
{
    private const int HomeScene = 13;
    private const int NoScene = 0;

    public GameObject settingBtn;

    private void Start()
    {
        GameObject dialogueSystem = GameObject.FindWithTag("DialogueSystem");
        if (dialogueSystem != null)
        {
            Destroy(dialogueSystem);
        }

        GameObject cutScene = GameObject.FindWithTag("DXC_CutScene");
        if (cutScene != null)
        {
            Destroy(cutScene);
        }

        GameObject updateCanvas = GameObject.FindWithTag("Canvas_Update");
        print(updateCanvas);
        GameObject player = GameObject.FindWithTag("player_instance");
        if (updateCanvas != null)
        {
            Destroy(updateCanvas);
        }
        if (player != null)
        {
            Destroy(player);
        }
        
        
        if (PlayerPrefs.GetInt("reload_scene") == HomeScene)
        {
            // Clearing the key before loading means a later run of this check reads 0 and does not
            // reload again.
            PlayerPrefs.SetInt("reload_scene", NoScene);
            GameObject setting = GameObject.FindWithTag("homeSetting");
            // Needs an object tagged homeSetting to exist, because its transform is read directly.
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
