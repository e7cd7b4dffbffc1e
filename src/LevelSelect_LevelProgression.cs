/*
 * Shows a level's saved star count on its level select panel: each child of this object is one
 * star slot, and every frame the stored 'Stars' value for the lowercased parent name lights that
 * many slots.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelect_LevelProgression : MonoBehaviour {

    public GameObject levelSelect;
    public List<GameObject> stars;
    public Sprite lockedImage;

    void Start ()
    {
        stars = new List<GameObject>();

        Debug.Log(PlayerPrefs.HasKey("Level" + transform.parent.name.ToLower()));
        for (int i = 0; i < transform.childCount; i++)
        {
            stars.Add(transform.GetChild(i).gameObject);
        }
        

        UpdateLevelSelectPanel();
    }
	
	void Update ()
    {
        UpdateLevelSelectPanel();
    }

    void UpdateLevelSelectPanel()
    {
        if (PlayerPrefs.HasKey("Stars" + transform.parent.name.ToLower()))
        {
            int numOfActiveStars = PlayerPrefs.GetInt("Stars" + transform.parent.name.ToLower());

            // Lights slots from the first: a stored 2 lights slots 0 and 1, and a count above the
            // number of children throws ArgumentOutOfRangeException.
            for (int i = 0; i < numOfActiveStars; i++)
            {
                stars[i].transform.GetChild(1).gameObject.SetActive(true);
                stars[i].transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        
    }


}
