using System.Xml;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs in the editor so the GenerateMap and UpdateLevelConstants checkboxes can rebuild the level
/// without entering Play mode.
/// </summary>
[ExecuteInEditMode]
public class TileManager_TileGeneration : MonoBehaviour {

	// Enum type that dictates what level data file will be parsed before instantiating tile objects
	public enum LevelDataFile {white_0, white_1, white_2, white_3, white_4, red_1, red_2, red_2_take_2, red_3, green_1, NEWgreen_2, green_2v2, green_3v2, green_2, green_3, purple_1, purple_2, purple_3, purple_4};
	/// <summary>
	/// The enum name is also the resource path under LevelData, so renaming a value needs a
	/// matching file.
	/// </summary>
	public LevelDataFile levelName;

	// Prefab objects that will be instantiated based on parsing
	public GameObject tilePrefab, teleportPrefab, goalPrefab, fencePrefab,
					  turnPickupPrefab, keyPickupPrefab, tileIsoPrefab;

    /// <summary>
    /// Holds the ISOTILE background tiles, kept apart from the gameplay tiles parented to this
    /// object.
    /// </summary>
    public GameObject isoTileFolder;

    // player object
    public GameObject player;
    public PlayerCharacter_IsometricMove playerMoveScript;

    public GameManager_AchievementController achievementController;

	// XmlDocument object that will contain contents of level file
	public XmlDocument xmlLevel;
	
	// XmlNode root for xmlLevel
	public XmlNode root;



	// Integer values for length and width of level
	public int numRows, numCols;

	// Each level will have the same tile width; however, the length may deviate
	public float tileWidth, tileLength;
	/// <summary>
	/// Fixed at 10 by 10; a level file with more than 10 rows or columns overflows these arrays.
	/// </summary>
	public int[,] levelLayout = new int[10, 10];
    public int[,] levelTest = new int[10, 10];

	// Button for instantiating tiles
	public bool GenerateMap;

    /// <summary>
    /// Setting this applies the player start, star thresholds and palette status from the file
    /// once, then clears itself.
    /// </summary>
    public bool UpdateLevelConstants;

	// Counter for depth purposes
	public int count;

	// Temporary gameObject pointer for instantiation
	private GameObject tileType;

	// Use this for initialization
	void Start () {

        // Set count to 0
		count = 0;

		// Initialize xmlDocument object
		xmlLevel = new XmlDocument();
		
		// Asset load to read contents of level files 
		TextAsset xml = Resources.Load<TextAsset>("LevelData/" + levelName);

		// Load text from asset into XmlDocument
		xmlLevel.LoadXml(xml.text);
		
		// Get root element of xml
		root = xmlLevel.DocumentElement;

        player = GameObject.FindGameObjectWithTag("Player");

        playerMoveScript = player.GetComponent<PlayerCharacter_IsometricMove>();

        achievementController = GameObject.Find("GameManager").GetComponent<GameManager_AchievementController>();

        UpdateLevelConstants = false;

        // The XmlDocument keeps its own copy of the text, so the asset can be unloaded here.
        Resources.UnloadAsset(xml);
    }
	
	// Update is called once per frame
	void Update () {

        if(UpdateLevelConstants)
        {
            // Convert the string values found in level files to integers and store in variables
            int row = int.Parse(root["player"].InnerText[0].ToString());
            // The player start is two single digits, row then column, so only rows and columns 0
            // to 9 work.
            int col = int.Parse(root["player"].InnerText[1].ToString());

            playerMoveScript.currentTile = playerMoveScript.GetTileFromCoords(new Vector2(row, col));
            playerMoveScript.star2Condition = int.Parse(root["star2"].InnerText);
            playerMoveScript.star3Condition = int.Parse(root["star3"].InnerText);

            achievementController.palleteStatus = int.Parse(root["palleteStatus"].InnerText);

            player.transform.position = playerMoveScript.currentTile.transform.position;

            // The move counter shows the three-star move limit.
            GameObject.FindGameObjectWithTag("Objective_Turn").GetComponent<Text>().text = playerMoveScript.star3Condition + " MOVES";
            UpdateLevelConstants = false;
        }

		// Check to see if the generate button was clicked in the editor
		if (GenerateMap) {

			// Initialize xmlDocument object
			xmlLevel = new XmlDocument();
			
			// Asset load to read contents of level files 
			TextAsset xml = Resources.Load<TextAsset>("LevelData/" + levelName);

			// Load text from asset into XmlDocument
			xmlLevel.LoadXml(xml.text);
			
			// Get root element of xml
			root = xmlLevel.DocumentElement;
			
			// Integers to hold contents of numRows and numCols
			numRows = (int.Parse(root["numRows"].InnerText));
			// Must both be at most 10 to fit levelLayout.
			numCols = (int.Parse(root["numCols"].InnerText));
			
			// Decrement index by 1, so it can be used to obtain row XmlNodes
			int index = numRows - 1;
			
			// Start from the top of level map, fetch the contents of each XmlNode and assign the conntents to the enum levelLayout
			for (int i = 0; i < numRows; i++) {
				for (int j = 0; j < numCols; j++) {
					// File rows are stored top first, so reading index from the last row down puts
					// row 0 of levelLayout at the bottom of the map.
					levelLayout[i,j] = int.Parse(root["levelData"].ChildNodes[index].ChildNodes[j].InnerText);
				}
				
				// Decrement index
				index--;
			}

            // Both parents go to the origin so new tiles are placed in world coordinates that
            // match their grid positions.
            transform.position = Vector3.zero;
            isoTileFolder.transform.position = Vector3.zero;

            // DestroyImmediate is used because deferred Destroy does not run in edit mode, and
            // childCount would never drop inside the loop.
            while (transform.childCount > 0)
            {
                DestroyImmediate(transform.GetChild(0).gameObject);
            }

            while (isoTileFolder.transform.childCount > 0)
            {
                DestroyImmediate(isoTileFolder.transform.GetChild(0).gameObject);
            }
			
			// Reset count to 0
			count = 0;
			
			// Call instantiation method
			GenerateTileMap();
			
			// Disable the generate button
			GenerateMap = false;
        }
	}

	// Method for instantiating tile objects
	void GenerateTileMap() {
		
		// Iterate through level map
		for (int i = 0; i < numRows; i++) {
			// A code not listed in the switch leaves tempTile null, and setting its parent below
			// then throws.
			for (int j = 0; j < numCols; j++) {
				
				// Fetch the coordinates of each row/col used in level map
				Vector2 coords = new Vector2(j * tileWidth, i * tileLength);
				
				// Temporary pointer
				GameObject tempTile = null;
				
				// Switch by comparison in level map
				switch (levelLayout[i,j]) {

					// Instantiate a Normal tile object
				case (int) TileManager_TileConstants.TileType.TILE_NORMAL_TOP:
					
					// Set tileType prefab
					tileType = tilePrefab;
					
					// Instantiate tile
					tempTile = PlaceTile(tileType, CartToIso(coords), coords, tileType.transform.rotation.eulerAngles);
					
					// Set necessary tags/layers
					tempTile.tag = "Tiles";
					// Walkable tiles share TileLayer; portals and fences use their own layers so
					// the player movement code can tell them apart.
					tempTile.layer = LayerMask.NameToLayer("TileLayer");
					
					break;

                case (int)TileManager_TileConstants.TileType.TILE_PORTAL_TOP:

                    tileType = teleportPrefab;

                    // Instantiate tile
                    tempTile = PlaceTile(tileType, CartToIso(coords), coords, tileType.transform.rotation.eulerAngles);

                    // Set necessary tags/layers
                    tempTile.tag = "Teleporter1";
                    tempTile.layer = LayerMask.NameToLayer("TeleporterLayer");
                    break;

                    // Instantiate a Fence tile object
                case (int) TileManager_TileConstants.TileType.TILE_FENCE_TOP:

					
					// Set tileType prefab
					tileType = fencePrefab;
					
					// Instantiate tile
					tempTile = PlaceTile(tileType, CartToIso(coords), coords, tileType.transform.rotation.eulerAngles);
					
					// Set necessary tags/layers
					tempTile.GetComponent<Tile_TileBehavior>().isWall = true;
					// Fences count as walls for the teleporter exit check.
					tempTile.tag = "Hole";
					tempTile.layer = LayerMask.NameToLayer("Default");
					
					break;
                
				// Instantiate a Destination Tile in the Level
				case (int) TileManager_TileConstants.TileType.TILE_DESTINATION_TOP:
					
					// Set tileType prefab
					tileType = goalPrefab;
					
					// Instantiate tile
					tempTile = PlaceTile(tileType, CartToIso(coords), coords, tileType.transform.rotation.eulerAngles);
					
					// Set necessary tags/layers
					tempTile.tag = "Goal";
					tempTile.layer = LayerMask.NameToLayer("TileLayer");
					
					break;

                case (int)TileManager_TileConstants.TileType.TILE_PORTAL_LOCKED:

                    tileType = teleportPrefab;

                    // Instantiate tile
                    tempTile = PlaceTile(tileType, CartToIso(coords), coords, tileType.transform.rotation.eulerAngles);

                    // The teleporter's own Start sees isActive false and applies its locked look.
                    tempTile.GetComponent<TeleportTile_TeleportScript>().isActive = false;
                    // Set necessary tags/layers

                    tempTile.tag = "Teleporter0";
                    tempTile.layer = LayerMask.NameToLayer("TileLayer");
                    break;

                // Instantiate a Key Pickup Tile in the Level
                case (int) TileManager_TileConstants.TileType.TILE_PICKUP_KEY:
                    
					// Set tileType prefab
					tileType = keyPickupPrefab;
					
					// Instantiate tile
					tempTile = PlaceTile(tileType, CartToIso(coords), coords, tileType.transform.rotation.eulerAngles);
					
					// Set necessary tags/layers
					tempTile.tag = "Key";
					tempTile.layer = LayerMask.NameToLayer("TileLayer");
					
					break;

				// Instantiate a Turn Pickup Tile in the Level
				case (int) TileManager_TileConstants.TileType.TILE_PICKUP_TURN:
				
					// Set tileType prefab
					tileType = turnPickupPrefab;
					
					// Instantiate tile
					tempTile = PlaceTile(tileType, CartToIso(coords), coords, tileType.transform.rotation.eulerAngles);
					
					// Set necessary tags/layers
					tempTile.tag = "Pickup_Turn";
					tempTile.layer = LayerMask.NameToLayer("TileLayer");
				
					break;
				}

                GameObject tempObj = PlaceTile(tileIsoPrefab, CartToIso(coords), coords, Vector3.zero);

                // z of 15 keeps the background tile behind every gameplay tile, whose z is at most
                // 18 on a 10 by 10 map when tile sizes are 1.
                tempObj.transform.position = new Vector3(tempObj.transform.position.x, tempObj.transform.position.y, 15);

                // Later tiles draw beneath earlier ones: the first gets order -1, the tenth -10.
                tempObj.GetComponentInChildren<SpriteRenderer>().sortingOrder = -(count + 1);



                // Parenting is done after placement so the world positions set above are kept.
                tempTile.transform.parent = this.gameObject.transform;
                tempObj.transform.parent = isoTileFolder.transform;

					// Rename
					tempTile.name = i + "" + j;

                // Names are row then column, e.g. "34"; teleporters parse these two characters, so
                // with 10 or more rows or columns names stop being unique.
                tempObj.name = i + "" + j + " ISOTILE";
					
					// Increment count
					count++;
			}
		}
	} // End of GenerateTileMap
	
	// Convert cartesian coordinates to isometric coordinates
	public Vector2 CartToIso(Vector2 cartCoords) {
		Vector2 isoCoords;
		// Example with unit sizes: cell (2,1) maps to x 1, y 2.1.
		isoCoords.x = cartCoords.x - cartCoords.y;
		isoCoords.y = (cartCoords.x + cartCoords.y) * 0.7f;

		return isoCoords;
	} // End of CartToIso
	
	// Convert isometric coordinates to cartesian coordinates
	public Vector2 IsotoCart(Vector2 isoCoords) {
		Vector2 cartCoords;
		// Inverse of CartToIso: (1, 2.1) gives back (2, 1).
		cartCoords.x = (isoCoords.y / 0.7f + isoCoords.x) * 0.5f;
		cartCoords.y = (isoCoords.y / 0.7f - isoCoords.x) * 0.5f;

		return cartCoords;
	} // End of IsotoCart

    // Instantiates the tile
    GameObject PlaceTile(GameObject tileType, Vector2 isoCoords, Vector2 tileCoords, Vector3 rotation)
    {
        GameObject tempTile;

        tempTile = Instantiate(tileType, isoCoords, Quaternion.Euler(rotation));

        // z grows with x+y, so tiles further up the map sit further back.
        tempTile.transform.position = new Vector3(isoCoords.x, isoCoords.y, tileCoords.x + tileCoords.y);

        return tempTile;
    } // End of PlaceTile
}
