/*
 * Starts the level's tutorial text and holds or releases player movement while it plays. Start
 * picks an animator trigger from the level name. Update runs the white_2 sequence, then sets
 * isTutorialTextActive on the player's move script from the state of the panel and continue
 * button. EnableCharacterMove clears the same flag on request.
 */
using UnityEngine;
using UnityEngine.UI;


public class TutorialUI_TutorialSequence : MonoBehaviour {

    public GameObject player;
    public TileManager_TileGeneration tileGenScript;

    public GameObject tutorialPanel;
    public GameObject tutorialText;
    public GameObject continueButton;

    public GameObject white2_Seq3;

	// Use this for initialization
	void Start () {

        player = GameObject.FindGameObjectWithTag("Player");
        tileGenScript = GameObject.Find("TileManager").GetComponent<TileManager_TileGeneration>();
        

        // Each listed level gets its own trigger; every other level, not only purple_1, gets
        // Purple_1.
        if (tileGenScript.levelName.ToString() == "white_0")
        {
            tutorialText.GetComponent<Animator>().SetTrigger("White_1");
        }
        else if (tileGenScript.levelName.ToString() == "white_1")
        {
            tutorialText.GetComponent<Animator>().SetTrigger("White_2");
        }
        else if (tileGenScript.levelName.ToString() == "white_2")
        {
            tutorialText.GetComponent<Animator>().SetTrigger("White_3");
        }
        else if (tileGenScript.levelName.ToString() == "white_3")
        {
            tutorialText.GetComponent<Animator>().SetTrigger("White_4");
        }
        else if (tileGenScript.levelName.ToString() == "green_1")
        {
            tutorialText.GetComponent<Animator>().SetTrigger("Green_1");
        }
        else
        {
            tutorialText.GetComponent<Animator>().SetTrigger("Purple_1");
        }

    }
	
	// Update is called once per frame
	void Update () {

        // Only white_2 has per-frame work here; the other cases do nothing.
        switch(tileGenScript.levelName)
        {
            case TileManager_TileGeneration.LevelDataFile.white_0:
                {

                }
                break;

             case TileManager_TileGeneration.LevelDataFile.white_1:
                {

                }
                break;

            case TileManager_TileGeneration.LevelDataFile.white_2:
                {
                    RunTutorial2Sequence();
                }
                break;

            case TileManager_TileGeneration.LevelDataFile.white_3:
                {

                }
                break;

            default:
                {

                }
                break;
        }

        // white_3 is left out of this lock entirely, so Update never changes its flag.
        if (tileGenScript.levelName.ToString() != "white_3")
        {
            // Movement is blocked while the panel's first child is visible and the continue button
            // is up. In white_2 the sequence above sets the lock otherwise, so it is not cleared here.
            if (transform.GetChild(0).GetComponent<Image>().color.a != 0 && continueButton.activeSelf)
            {
                player.GetComponent<PlayerCharacter_IsometricMove>().isTutorialTextActive = true;

            }
            else if (tileGenScript.levelName.ToString() != "white_2")
            {
                player.GetComponent<PlayerCharacter_IsometricMove>().isTutorialTextActive = false;
            }
        }
        
    }

    /// <summary>
    /// Clears the lock directly; Update may set it again on the next frame if the panel and
    /// continue button are still showing.
    /// </summary>
    public void EnableCharacterMove()
    {
        player.GetComponent<PlayerCharacter_IsometricMove>().isTutorialTextActive = false;

    }

    /// <summary>
    /// Called every frame in white_2. Movement stays locked while any Tutorial1 or Tutorial2 object
    /// remains; once both are gone, white2_Seq3 is shown if assigned and movement is released.
    /// </summary>
    public void RunTutorial2Sequence()
    {
        if (GameObject.FindGameObjectWithTag("Tutorial1") || GameObject.FindGameObjectWithTag("Tutorial2"))
        {
            player.GetComponent<PlayerCharacter_IsometricMove>().isTutorialTextActive = true;
        }
        else
        {
            if(white2_Seq3)
            {
                white2_Seq3.SetActive(true);
            }

            player.GetComponent<PlayerCharacter_IsometricMove>().isTutorialTextActive = false;
        }
    }

}
