/*
 * Records the stars earned on a finished level: UpdateAchievements lights each earned star in the
 * HUD, counts them and stores the best count per level in PlayerPrefs. The level name is read from
 * the TileManager in Start, so UpdateAchievements must run after Start.
 */
using UnityEngine;

public class GameManager_AchievementController : MonoBehaviour {

    public bool isfirstStarActive;
    public bool isSecondStarActive;
    public bool isThirdStarActive;
    
    public int starCountThisLevel;

    public string levelName;
    public int palleteStatus;

    public TileManager_TileGeneration tileGenScript;
   
    void Start ()
    {
        tileGenScript = GameObject.Find("TileManager").GetComponent<TileManager_TileGeneration>();
        levelName = tileGenScript.levelName.ToString();
    }

    void Update()
    {
    }

    public void UpdateAchievements()
    {
        // Each star object holds two children: child 1 is turned on and child 0 off to show it as
        // earned, the same layout LevelSelect_LevelProgression uses.
        if (isfirstStarActive)
        {
            GameObject.FindGameObjectWithTag("Star1").transform.GetChild(1).gameObject.SetActive(true);
            GameObject.FindGameObjectWithTag("Star1").transform.GetChild(0).gameObject.SetActive(false);
            starCountThisLevel += 1;
        }

        if(isSecondStarActive)
        {
            GameObject.FindGameObjectWithTag("Star2").transform.GetChild(1).gameObject.SetActive(true);
            GameObject.FindGameObjectWithTag("Star2").transform.GetChild(0).gameObject.SetActive(false);
            starCountThisLevel += 1;
        }

        if(isThirdStarActive)
        {
            GameObject.FindGameObjectWithTag("Star3").transform.GetChild(1).gameObject.SetActive(true);
            GameObject.FindGameObjectWithTag("Star3").transform.GetChild(0).gameObject.SetActive(false);
            starCountThisLevel += 1;
        }

        // Only a higher count overwrites a stored one: stored 2 with 3 this run saves 3, stored 3
        // with 1 this run keeps 3. The level select reads this same key using its panel's
        // lowercased parent name.
        if (PlayerPrefs.HasKey("Stars" + levelName))
        {
            int tempStarCount = PlayerPrefs.GetInt("Stars" + levelName);
            Debug.Log(tempStarCount);
            Debug.Log(starCountThisLevel);
            if (tempStarCount < starCountThisLevel)
            {
                PlayerPrefs.SetInt("Stars" + levelName, starCountThisLevel);
            }
        }
        else
        {
            PlayerPrefs.SetInt("Stars" + levelName, starCountThisLevel);
        }
        // Writes a 'Level' key for this level with value 0; the level select only logs whether it
        // exists.
        PlayerPrefs.SetInt("Level" + levelName, 0);
        Debug.Log("Level" + levelName);
        PlayerPrefs.Save();
    }

}
