/*
 * Sets up a level scene at start: finds the tile generator, player and achievement controller,
 * picks the player's colour animation from the level name, then reads the level's XML data file.
 * The XML supplies the starting tile name, the two star move limits and the palette status, which
 * are copied into the player movement script and the achievement controller before the player is
 * moved onto the start tile.
 */
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

public class GameManager_LevelController : MonoBehaviour {

    public TileManager_TileGeneration tileGenScript;
    public XmlDocument levelDoc;
    public XmlNode root;

    public GameObject player;
    public PlayerCharacter_IsometricMove playerMoveScript;
    public GameManager_AchievementController achievementController;
    public int palleteStatus;

    public bool UpdateLevelNow = false;

    public GameObject uiObject; // just a tiny bit faster than find (maybe)

    // Use this for initialization
    void Start () {

        // find everything on scene start
        tileGenScript = GameObject.Find("TileManager").GetComponent<TileManager_TileGeneration>();
        uiObject.SetActive(true);
        player = GameObject.FindGameObjectWithTag("Player");
        playerMoveScript = player.GetComponent<PlayerCharacter_IsometricMove>();
        achievementController = GameObject.Find("GameManager").GetComponent<GameManager_AchievementController>();

        UpdateLevelNow = true;

        // Checked in order green, red, white; any other name falls through to the purple trigger.
        if (tileGenScript.levelName.ToString().Contains("green"))
            player.GetComponentInChildren<Animator>().SetTrigger("GreenLevel");
        else if (tileGenScript.levelName.ToString().Contains("red"))
            player.GetComponentInChildren<Animator>().SetTrigger("RedLevel");
        else if (tileGenScript.levelName.ToString().Contains("white"))
            player.GetComponentInChildren<Animator>().SetTrigger("TutorialLevel");
        else
            player.GetComponentInChildren<Animator>().SetTrigger("PurpleLevel");

        if (UpdateLevelNow)
            UpdateLevelConstantsOnAndroid();
    }

    private void UpdateLevelConstantsOnAndroid()
    {
        string tempLevelName = tileGenScript.levelName.ToString();

        levelDoc = new XmlDocument();

        // Loads Resources/LevelData/ plus the level name as text; if no such asset exists,
        // Resources.Load returns null and the next line throws.
        TextAsset textAsset = Resources.Load<TextAsset>("LevelData/" + tempLevelName);

        levelDoc.LoadXml(textAsset.text);        
        root = levelDoc.DocumentElement; 

        // The first two characters of the player text must each be a digit, or int.Parse throws.
        int row = int.Parse(root["player"].InnerText[0].ToString());
        int col = int.Parse(root["player"].InnerText[1].ToString());

        // GameObject.Find needs the whole player text to equal a tile object's name exactly; the
        // position copy below throws if no tile matches.
        playerMoveScript.currentTile = GameObject.Find(root["player"].InnerText);
        playerMoveScript.star2Condition = int.Parse(root["star2"].InnerText);
        playerMoveScript.star3Condition = int.Parse(root["star3"].InnerText);

        achievementController.palleteStatus = int.Parse(root["palleteStatus"].InnerText);

        // initializes player position
        player.transform.position = playerMoveScript.currentTile.transform.position;
        // The objective label shows the three-star move limit, so a star3 value of 12 displays '12
        // MOVES'.
        GameObject.FindGameObjectWithTag("Objective_Turn").GetComponent<Text>().text = playerMoveScript.star3Condition + " MOVES";

        UpdateLevelNow = false;

        palleteStatus = int.Parse(root["palleteStatus"].InnerText);

    }

    void Update ()
    {
        
    }
	
}
