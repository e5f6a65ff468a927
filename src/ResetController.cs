/*
 * Clears a fixed set of saved PlayerPrefs keys once, when the scene starts, so later reads of
 * those keys get the default value.
 */
using Fungus;
using UnityEngine;


public class ResetController : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        ResetPlayPrefabVairable("_angry" );
		//a级反应
		ResetPlayPrefabVairable("_Stage1Q1");
        ResetPlayPrefabVairable("_Stage1Q2");
        ResetPlayPrefabVairable("_Stage1Q3" );
		//a级处置
		ResetPlayPrefabVairable("_Stage2Q1" );
        ResetPlayPrefabVairable("_Stage2Q2" );
        ResetPlayPrefabVairable("_Stage2Q3" );
        ResetPlayPrefabVairable("_Stage2Q4" );
		//应急队员
		ResetPlayPrefabVairable("_Stage3Q1" );
        ResetPlayPrefabVairable("_Stage3Q2");
        ResetPlayPrefabVairable("_Stage3Q3");
        ResetPlayPrefabVairable("_wangTalk1" );
        ResetPlayPrefabVairable("_wangTalk2" );

    }

	/// <summary>
	/// DeleteKey on a key that was never set has no effect, so every listed key can be cleared
	/// without checking HasKey first.
	/// </summary>
	void ResetPlayPrefabVairable(string key) {
        PlayerPrefs.DeleteKey(key);
    }



    // Update is called once per frame
    void Update()
    {
        
    }
}
