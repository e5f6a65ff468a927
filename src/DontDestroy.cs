/*
 * Keeps the first instance's GameObject alive across scene loads and destroys any later copy, e.g.
 * one created when its scene loads again.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour {

    static DontDestroy instance;

	private void Awake()
	{
        if (instance == null)
            instance = this;
        else if (instance != null)
            Destroy(gameObject);

        DontDestroyOnLoad(gameObject);
	}

	// Use this for initialization
	void Start () {
        
	}
}
