/*
 * Erases every saved PlayerPrefs key, including star records and the splash fade flag, when
 * ResetProgress is called.
 */
using UnityEngine;

public class Options_ResetProgression : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void ResetProgress()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
    }

}
