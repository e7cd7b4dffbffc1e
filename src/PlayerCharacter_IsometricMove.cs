using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Handles click-to-move along a row or column, wall checks, tile highlighting, pickups, and the
/// win sequence. Tile names must start with a single-digit row and then a single-digit column,
/// because name[0] and name[1] are parsed as coordinates.
/// </summary>
public class PlayerCharacter_IsometricMove : MonoBehaviour
{
    public Vector2 mousePos;
    public Vector3 targetPos;
    public Vector2 MoveDir = new Vector2(1f, 0.5f);
    public Vector2 playerPos;
    public GameObject currentTile;

    public TileManager_TileGeneration tileGenerationScript;
    public GameManager_AchievementController achievementController;
    public float speed;

    public Text directionCount;
    public bool isMoving;
    public bool isTeleporting;
    public bool isReachGoal;
    public GameObject win;
    public Animator playerAnim;
    
    public List<GameObject> tileArray;

    private int curRow;
    private int curCol;
    private int numRows;
    private int numCols;
    private float delayTime;

    AudioSource audioSource;
    public GameObject keyIndicator;

    public bool isTutorialTextActive;

    //Variable to store how many steps the user needs to make it 2 Stars
    public int star2Condition;

    //Variable to store how many steps the user needs to make it 3 Star
    public int star3Condition;

    private void Start()
    {
        //Store the Tile Manager to Check the Tile Generation Script
        tileGenerationScript = GameObject.Find("TileManager").GetComponent<TileManager_TileGeneration>();

        //Store the GameManager
        achievementController = GameObject.Find("GameManager").GetComponent<GameManager_AchievementController>();

        //Find the Direction Counter Text
        directionCount = GameObject.Find("DirectionCounter").GetComponent<Text>();

        //Find the Win Panel
        win = GameObject.Find("WinPanel");

        //Set the Win Panel to false
        win.SetActive(false);

        //Set the Boolean to false
        isMoving = false;

        //Set the Boolean to false
        isTeleporting = false;

        //Set the Boolean to false
        isTutorialTextActive = false;

        //Initialize the highlighted tiles list
        tiles = new List<GameObject>();

        //Get the numRows
        numRows = GameObject.Find("TileManager").GetComponent<TileManager_TileGeneration>().numRows;

        //Get the numCols 
        numCols = GameObject.Find("TileManager").GetComponent<TileManager_TileGeneration>().numCols;

        //Store the player animator
        playerAnim = GetComponentInChildren<Animator>();

        //Initialize the Tile Array
        tileArray = new List<GameObject>();

        //If the Current Level Name contains purple
        if(tileGenerationScript.levelName.ToString().Contains("purple"))
        {
            //If Level 4
            if(tileGenerationScript.levelName.ToString().Contains("4"))
            {
                //Play the End Level Animation
                playerAnim.SetBool("EndLevel", true);

                //Set the Delay Time
                delayTime = 3f;
            }

            //Else
            else
            {
                //Set the Delay Time
                delayTime = 1f;
            }
        }
        //Else if the Current Level Name contains white
        else if(tileGenerationScript.levelName.ToString().Contains("white"))
        {
            //If Level 4
            if(SceneManager.GetActiveScene().name.Contains("4"))
            {
                //Play the End Level Animation
                playerAnim.SetBool("EndLevel", true);

                //Set the Delay Time
                delayTime = 3f;
            }

            //Else
            else
            {
                //Set the Delay Time
                delayTime = 1f;
            }
        }
        //Else
        else
        {
            //If Level
            if(SceneManager.GetActiveScene().name.Contains("3"))
            {
                //Play the End Level Animation
                playerAnim.SetBool("EndLevel", true);

                //Set the Delay Time
                delayTime = 3f;
            }

            //Else
            else
            {
                //Set the Delay Time
                delayTime = 1f;
            }
        }

        //Store the Tile Manager
        GameObject level = GameObject.Find("TileManager");

        //For all Tiles, Set the Layer to Default(Locked), except for tiles that has teleported player
        for (int ind = 0; ind < level.transform.childCount; ind++)
        {
            //If the tile is not a Teleporter-in or a Tutorial Tile
            if(level.transform.GetChild(ind).gameObject.tag != "Teleporter1" && !level.transform.GetChild(ind).gameObject.tag.Contains("Tutorial"))
                level.transform.GetChild(ind).gameObject.layer = LayerMask.NameToLayer("Default");

            //Add the tile into the tile array
            tileArray.Add(level.transform.GetChild(ind).gameObject);
        }

        //Store the Audio Source
        audioSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Runs while currentTile is null too. It is set only by collisions, so a null tile here throws
    /// at the Substring call.
    /// </summary>
    void Update()
    {
        //Sort Player Depth in Isometric Orientation
        SortDepth(); 

        //Variable to store Current Row
        curRow = int.Parse(currentTile.name.Substring(0, 1));

        //Variable to store Current Column
        curCol = int.Parse(currentTile.name.Substring(1, 1));

        //If the object isn't moving, the level hasn't been won, the mouse button is presssed and the player isn't reading the dialogue
        if(isMoving == false && isReachGoal == false && Input.GetMouseButtonDown(0) == true && isTutorialTextActive == false)
        {
            //Mouse position
            mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            //Raycast Variable from mouse position
            RaycastHit2D hitObject = Physics2D.Raycast(mousePos, Vector2.zero, 0f, 1 << LayerMask.NameToLayer("TileLayer"));

            //If the if raycast hits
            if(hitObject)
            {
                //Play a Clicking SFX
                AudioManager_AudioController.GetInstance().PlaySFX(eAudioName.SelectTile, audioSource);

                //Check if the tile clicked is valid vertically and horizontally (Not diagonally)
                if(hitObject.collider.name[0] == currentTile.name[0] || hitObject.collider.name[1] == currentTile.name[1])
                {
                    //Check if the tile clicked is not the same as the tile that the player is on
                    if(hitObject.collider.name[0] != currentTile.name[0] || hitObject.collider.name[1] != currentTile.name[1])
                    {
                        //Set a target position where the player will move to
                        targetPos = hitObject.transform.position; 

                        //Set a direction
                        MoveDir = (targetPos - transform.position).normalized; 

                        //Check if there are any wall blockades
                        if(!CheckForFenceTile())
                        {
                            //Record the Direction Count
                            int directionIndex = int.Parse(directionCount.text);

                            //Increment the Direction
                            directionIndex++;

                            //Change the string of the Direction Count text
                            directionCount.text = directionIndex.ToString();

                            //Set the player to start moving
                            isMoving = true;  
                        }
                    }      
                }
            }
        }

        //If the player is moving
        if(isMoving)
        {
            //Figure out if its a wall
            CheckForFenceTile();

            //Gradually move the Player Sprite towards the target position
            Vector2 newMovement = Vector2.MoveTowards(transform.position, targetPos, Time.deltaTime * speed);

            //Assign the new Movement to the Player Position
            transform.position = newMovement; 

            //While highlighted tiles tile count is more than 0
            while(tiles.Count > 0)
            {
                //Store the tile in the list
                GameObject tile = tiles[0];

                //Disable the highlighting of the tile
                tile.transform.GetChild(1).gameObject.SetActive(false);

                //If the tile isnt a portal or a tutorial tile
                if(tile.tag != "Teleporter1" && !tile.tag.Contains("Tutorial"))
                    tile.layer = LayerMask.NameToLayer("Default");

                //Remove it from the list
                tiles.Remove(tiles[0]);
            }

            //If player reached target position
            if((Vector2) transform.position == (Vector2) targetPos)
            {
                //Player has stopped moving
                isMoving = false;
            }

            //Change the Animation
            AssignWalkAnimationOnMove();
        }

        //If the player has stopped moving and the player is not teleporting, and the tile counts havent been highlighted
        if(isMoving == false && isTeleporting == false && tiles.Count < numCols*numRows)
        {
            //Highlight the new Tiles
            HighlightMovalbleArea();
        }
    }

    /// <summary>
    /// Any tile the player touches becomes currentTile. That tile's name drives row and column
    /// parsing, so every tag handled here needs a name in the row-digit, column-digit form.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        //If the player is on a regular tile
        if(collision.gameObject.tag == "Tiles" || collision.gameObject.tag == "Teleporter0" || collision.gameObject.tag == "Teleporter1")
        {
            //Store the tile the player is currently on
            currentTile = collision.gameObject;
        }

        //If the player is on a key
        if(collision.gameObject.tag == "Key")
        {
            //Store the tile the player is currently on
            currentTile = collision.gameObject;
        }

        //If the player is on a pickup
        if(collision.gameObject.tag == "Pickup_Turn")
        {
            //Store the tile the player is currently on
            currentTile = collision.gameObject;
        }

        //If the player is on a goal
        if(collision.gameObject.tag == "Goal")
        {
            //Play a celebratory SFX
            AudioManager_AudioController.GetInstance().PlaySFX(eAudioName.Victory, collision.gameObject.GetComponent<AudioSource>());

            //Store the tile the player is currently on
            currentTile = collision.gameObject;

            //Assign the player to the goal tile
            targetPos = collision.transform.position;

            //Start the celebratory animation
            playerAnim.SetTrigger("isReachGoal");

            //Start the Filling of the Pallete
            GameObject.FindGameObjectWithTag("PalleteIndicator").GetComponent<PalleteFill_Fill>().StartFilling();

            //Make the first star active
            achievementController.isfirstStarActive = true;

            //Variable to store directionCount
            int directionIndex = int.Parse(directionCount.text);

            //If the player has gotten 2 stars
            if(directionIndex <= star2Condition && directionIndex > star3Condition)
            {
                // Two stars needs a count of at most star2Condition but above star3Condition. At
                // or below star3Condition awards both the second and third star.
                achievementController.isSecondStarActive = true;
            }

            //If the player has gotten 3 stars
            else if(directionIndex <= star3Condition)
            {
                achievementController.isSecondStarActive = true;
                achievementController.isThirdStarActive = true;
            }

            //The player has reached the goal
            isReachGoal = true; 

            //Disable the portals
            collision.gameObject.transform.GetChild(2).gameObject.SetActive(false);

            //Disable the Symbols
            collision.gameObject.transform.GetChild(3).gameObject.SetActive(false);
            
            //Show the Win Condition
            Invoke("ShowWinScreen", delayTime);
        }
    }

    /// <summary>
    /// Invoked delayTime seconds after the goal is reached. It sets timeScale to 0, so anything
    /// that uses scaled time stops until timeScale is restored.
    /// </summary>
    void ShowWinScreen()
    {
        //Pause the game
        Time.timeScale = 0f;

        //Turn on the Win Screen
        win.SetActive(true);

        //Update the Achievements Script
        achievementController.UpdateAchievements();
    }

    private void OnCollisionStay2D(Collision2D collision)
    {  
        //If its a  key
        if(collision.gameObject.tag == "Key")
        {
            //Collect the key
            float positionDifferenceX = transform.position.x - collision.transform.position.x;
            // The middle of the key is treated as within 0.1 on each axis.
            float positionDifferenceY = transform.position.y - collision.transform.position.y;
            positionDifferenceX = Mathf.Abs(positionDifferenceX);
            positionDifferenceY = Mathf.Abs(positionDifferenceY);

            //If the character reaches the middle of the key
            if(positionDifferenceX < 0.1f && positionDifferenceY < 0.1f)
            {
                //Play an SFX
                AudioManager_AudioController.GetInstance().PlaySFX(eAudioName.KeyPickup, collision.gameObject.GetComponent<AudioSource>());
                
                //Set the key tag to a regular tile
                collision.gameObject.tag = "Tiles";

                //Disable the Key Spinning animation
                collision.gameObject.transform.GetChild(0).gameObject.SetActive(false);

                //Find the Teleporters
                GameObject[] findTeleporter = GameObject.FindGameObjectsWithTag("Teleporter0");

                //Disable the Lock Indicator
                keyIndicator.transform.GetChild(0).gameObject.SetActive(false);

                //Enable the Unlock Indicator
                keyIndicator.transform.GetChild(1).gameObject.SetActive(true);

                //For all the teleporters that are locked, reactivate them
                for(int ind = 0; ind < findTeleporter.Length; ind++)
                {
                    //Locate the teleporter script
                    TeleportTile_TeleportScript teleporterScript = findTeleporter[ind].GetComponent<TeleportTile_TeleportScript>();

                    // Reads the orb component from the key tile, not from the teleporter. A key
                    // that carries PortalOrbConveyance_Controller leaves the unlocking to its
                    // orbs.
                    PortalOrbConveyance_Controller portalOrb = collision.gameObject.GetComponent<PortalOrbConveyance_Controller>();

                    //Figure out if the tile has a portal orb component
                    if(portalOrb == null)
                    {
                        //Unlock the teleporter
                        teleporterScript.UnlockTeleporter();
                    }
                }
            } 
        }

        //If its a turn pickup
        if(collision.gameObject.tag == "Pickup_Turn")
        {
            //Collect the pickup
            float positionDifferenceX = transform.position.x - collision.transform.position.x;
            // Same 0.1 centre check as the key. The tag becomes "Tiles" right away, so the refund
            // happens once.
            float positionDifferenceY = transform.position.y - collision.transform.position.y;
            positionDifferenceX = Mathf.Abs(positionDifferenceX);
            positionDifferenceY = Mathf.Abs(positionDifferenceY);

            //If the character reaches the middle of it
            if(positionDifferenceX < 0.1f && positionDifferenceY < 0.1f)
            {
                //Play an SFX
                AudioManager_AudioController.GetInstance().PlaySFX(eAudioName.TurnPickup, collision.gameObject.GetComponent<AudioSource>());

                //Set the pickup tag to a regular tile
                collision.gameObject.tag = "Tiles";

                //Disable the pickup animation
                collision.gameObject.transform.GetChild(0).gameObject.SetActive(false);

                //Record the Direction Count
                int directionIndex = int.Parse(directionCount.text);

                //Decrement the Direction
                directionIndex--;

                //Change the string of the Direction Count text
                directionCount.text = directionIndex.ToString();
            } 
        }
    }

    /// <summary>
    /// Sets z from the cartesian position. The player's depth then follows its place on the
    /// isometric grid.
    /// </summary>
    void SortDepth()
    {
        //Convert the coordinates from world to Cart
        Vector3 posToBeConverted = tileGenerationScript.IsotoCart(transform.position);

        //Change z axis depth based on the isometric coordinates
        transform.position = new Vector3(transform.position.x, transform.position.y, (posToBeConverted.x + posToBeConverted.y) / 2);
    }

    /// <summary>
    /// The WaitForSeconds here uses scaled time, so it never finishes while ShowWinScreen holds
    /// timeScale at 0.
    /// </summary>
    IEnumerator NextLevel(int levelIndex)
    {
        //Wait for 3 seconds
        yield return new WaitForSeconds(3f);

        //Load next scene
        SceneManager.LoadScene(levelIndex);

        //Stop the loading
        StopCoroutine("NextLevel");
    }

    //Variable to store all the highlighted tiles at the moment
    public List<GameObject> tiles;

    //Highlights the movable area based on a string type
    void HightlightMovableArea(string tag)
    {
        //For all of the tiles
        for(int indTile = 0; indTile < GameObject.FindGameObjectsWithTag(tag).Length; indTile++)
        {
            //For cyling through every row
            for(int indRow = curRow; indRow < numRows; indRow++)
            {
                //Store the tile using the string and the Index counter for rows
                GameObject tileToBeHighlighted = GameObject.FindGameObjectsWithTag(tag)[indTile];

                //If we find a wall
                if(tileToBeHighlighted.GetComponent<Tile_TileBehavior>().isWall == true)
                {
                    //Stop highlighting
                    Debug.Log(tileToBeHighlighted.name);
                    // Row and column indices are not used inside these loops, so every pass checks
                    // the same tile. A wall only ends the current inner loop.
                    break;
                }

                //If the tile is on the same column
                if(tileToBeHighlighted.name.Substring(1, 1) == curCol.ToString())
                {
                    //Highlight the tile
                    tileToBeHighlighted.transform.GetChild(1).gameObject.SetActive(true);

                    //Add the tile into the list
                    tiles.Add(tileToBeHighlighted);
                }
            }

            //For cyling through every column
            for(int indCol = curCol; indCol < numCols; indCol++)
            {
                //Store the tile using the string and the Index counter for cols
                GameObject tileToBeHighlighted = GameObject.FindGameObjectsWithTag(tag)[indTile];

                //If we find a wall
                if(tileToBeHighlighted.GetComponent<Tile_TileBehavior>().isWall == true)
                {
                    Debug.Log(tileToBeHighlighted.name);
                    break;
                }

                //If the tile is on the same row
                if(tileToBeHighlighted.name.Substring(0, 1) == curRow.ToString())
                {
                    //Highlight the tile
                    tileToBeHighlighted.transform.GetChild(1).gameObject.SetActive(true);

                    //Add the tile into the list
                    tiles.Add(tileToBeHighlighted);
                }
            }
        }
    }

    //Highlights the movable area 
    void HighlightMovalbleArea()
    {
        //Set the Row
        int rowIndex = curRow;
        // Walks out from the player in four directions and stops at the first wall. The player's
        // own tile is included, since each walk starts at the current row and column.
        int colIndex = curCol;
        GameObject searchTile;

        //Cycle Through Row, Increment
        for(; rowIndex < numRows; rowIndex++)
        {
            // The Vector2 is read as x = row and y = column, as GetTileFromCoords expects.
            searchTile = GetTileFromCoords(new Vector2(rowIndex, colIndex));

            // A cell with no tile is skipped rather than ending the walk.
            if(searchTile == null)
                continue;

            //If we find a wall
            if(searchTile.GetComponent<Tile_TileBehavior>().isWall == true)
            {
                //Stop highlighting
                break;
            }

            //If the found tile is a regular tile or a key or Pickup
            if(searchTile.tag == "Tiles" || searchTile.tag == "Key" || searchTile.tag == "Pickup_Turn" || searchTile.tag == "Goal")
            {
                //Highlight the tile
                searchTile.transform.GetChild(1).gameObject.SetActive(true);

                //Switch the layer to Tile
                searchTile.layer = LayerMask.NameToLayer("TileLayer");

                //Add the tile into the list
                tiles.Add(searchTile);
            }

            //If the found tile is a teleporter 
            if(searchTile.tag == "Teleporter1")
            {
                //If the teleporter has had its first look
                if(searchTile.GetComponent<TeleportTile_TeleportScript>().isTeleportActive == true && searchTile.GetComponent<TeleportTile_TeleportScript>().chooseTeleporter != null)
                {
                    //Find the tile next to the  teleporter
                    searchTile = GetTileFromCoords(new Vector2(rowIndex + 1, colIndex));

                    //If its not a hole
                    if(searchTile != null && searchTile.tag != "Hole")
                    {
                        //Highlight the tile
                        searchTile.transform.GetChild(1).gameObject.SetActive(true);

                        //Set the tile to the Tile Layer
                        searchTile.layer = LayerMask.NameToLayer("TileLayer");

                        //Add the tile into the list
                        tiles.Add(searchTile);
                        // Past an active portal, only the next tile in the same direction is
                        // offered, and then the walk ends. If that tile is missing or a hole, the
                        // walk continues.
                        break;
                    }
                }
            }
        }

        //Reset the Row and Col
        rowIndex = curRow;
        colIndex = curCol;

        //Cycle Through Row, decrement
        for(; rowIndex >= 0; rowIndex--)
        {
            // Counts down to row 0. GetTileFromCoords returns null for a negative index, so the -1
            // lookup below is safe.
            searchTile = GetTileFromCoords(new Vector2(rowIndex, colIndex));

            if(searchTile == null)
                continue;

            //If we find a wall
            if(searchTile.GetComponent<Tile_TileBehavior>().isWall == true)
            {
                //Stop highlighting
                break;
            }

            //If the found tile is a regular tile or a key or Pickup
            if(searchTile.tag == "Tiles" || searchTile.tag == "Key" || searchTile.tag == "Pickup_Turn" || searchTile.tag == "Goal")
            {
                //Highlight the tile
                searchTile.transform.GetChild(1).gameObject.SetActive(true);

                //Switch the layer to Tile
                searchTile.layer = LayerMask.NameToLayer("TileLayer");

                //Add the tile into the list
                tiles.Add(searchTile);
            }

            //If the found tile is a teleporter 
            if(searchTile.tag == "Teleporter1")
            {
                //If the teleporter has had its first look
                if(searchTile.GetComponent<TeleportTile_TeleportScript>().isTeleportActive == true && searchTile.GetComponent<TeleportTile_TeleportScript>().chooseTeleporter != null)
                {
                    //Find the tile next to the  teleporter
                    searchTile = GetTileFromCoords(new Vector2(rowIndex - 1, colIndex));

                    //If its not a hole
                    if(searchTile != null && searchTile.tag != "Hole")
                    {
                        //Highlight the tile
                        searchTile.transform.GetChild(1).gameObject.SetActive(true);

                        //Set the tile to the Tile Layer
                        searchTile.layer = LayerMask.NameToLayer("TileLayer");

                        //Add the tile into the list
                        tiles.Add(searchTile);
                        break;
                    }
                }
            }
        }

        //Reset the Row and Col
        rowIndex = curRow;
        colIndex = curCol;

        //Cycle Through Col, increment
        for(; colIndex < numCols; colIndex++)
        {
            // Same walk along columns. The row stays fixed at curRow.
            searchTile = GetTileFromCoords(new Vector2(rowIndex, colIndex));

            if(searchTile == null)
                continue;

            //If we find a wall
            if(searchTile.GetComponent<Tile_TileBehavior>().isWall == true)
            {
                //Stop highlighting
                break;
            }

            //If the found tile is a regular tile or a key or Pickup
            if(searchTile.tag == "Tiles" || searchTile.tag == "Key" || searchTile.tag == "Pickup_Turn" || searchTile.tag == "Goal")
            {
                //Highlight the tile
                searchTile.transform.GetChild(1).gameObject.SetActive(true);

                //Switch the layer to Tile
                searchTile.layer = LayerMask.NameToLayer("TileLayer");

                //Add the tile into the list
                tiles.Add(searchTile);
            }

            //If the found tile is a teleporter 
            if(searchTile.tag == "Teleporter1")
            {
                //If the teleporter has had its first look
                if(searchTile.GetComponent<TeleportTile_TeleportScript>().isTeleportActive == true && searchTile.GetComponent<TeleportTile_TeleportScript>().chooseTeleporter != null)
                {
                    //Find the tile next to the  teleporter
                    searchTile = GetTileFromCoords(new Vector2(rowIndex, colIndex + 1));

                    //If its not a hole
                    if(searchTile != null && searchTile.tag != "Hole")
                    {
                        //Highlight the tile
                        searchTile.transform.GetChild(1).gameObject.SetActive(true);

                        //Set the tile to the Tile Layer
                        searchTile.layer = LayerMask.NameToLayer("TileLayer");

                        //Add the tile into the list
                        tiles.Add(searchTile);
                        break;
                    }
                }
            }
        }
         //Reset the Row and Col
        rowIndex = curRow;
        colIndex = curCol;

        //Cycle Through Col, Decrement
        for(; colIndex >= 0; colIndex--)
        {
            // Decreasing column walk. It ends at column 0 or at the first wall.
            searchTile = GetTileFromCoords(new Vector2(rowIndex, colIndex));

            if(searchTile == null)
                continue;

            //If we find a wall
            if(searchTile.GetComponent<Tile_TileBehavior>().isWall == true)
            {
                break;
            }

            //If the found tile is a regular tile or a key or Pickup
            if(searchTile.tag == "Tiles" || searchTile.tag == "Key" || searchTile.tag == "Pickup_Turn" || searchTile.tag == "Goal")
            {
                //Highlight the tile
                searchTile.transform.GetChild(1).gameObject.SetActive(true);

                //Switch the layer to Tile
                searchTile.layer = LayerMask.NameToLayer("TileLayer");

                //Add the tile into the list
                tiles.Add(searchTile);
            }

            //If the found tile is a teleporter 
            if(searchTile.tag == "Teleporter1")
            {
                //If the teleporter has had its first look
                if(searchTile.GetComponent<TeleportTile_TeleportScript>().isTeleportActive == true && searchTile.GetComponent<TeleportTile_TeleportScript>().chooseTeleporter != null)
                {
                    //Find the tile next to the  teleporter
                    searchTile = GetTileFromCoords(new Vector2(rowIndex, colIndex - 1));

                    //If its not a hole
                    if(searchTile != null && searchTile.tag != "Hole")
                    {
                        //Highlight the tile
                        searchTile.transform.GetChild(1).gameObject.SetActive(true);

                        //Set the tile to the Tile Layer
                        searchTile.layer = LayerMask.NameToLayer("TileLayer");

                        //Add the tile into the list
                        tiles.Add(searchTile);
                        break;
                    }
                }
            }
        }
    }

    //Check if the tile is a wall
    bool CheckForFenceTile()
    {  
        //If the player is not teleporing
        if(isTeleporting == false)
        {
            //Check if the player is trying to go behind a wall
            if(MoveDir.x < 0 && MoveDir.y > 0)
            {
                //Shift one one position in the 0 position of the coordinates
                int shiftTile = int.Parse(currentTile.name[0].ToString()) + 1;

                //Find the tile
                GameObject onFenceTile = GameObject.Find(shiftTile + currentTile.name[1].ToString());

                // An edge tile has no neighbour to find, so this check passes.
                if(onFenceTile)
                {
                    //Set the Target Pos
                    if(onFenceTile.GetComponent<Tile_TileBehavior>() && onFenceTile.GetComponent<Tile_TileBehavior>().isWall == true)
                    {
                        //Stay on the spot
                        targetPos = currentTile.transform.position;

                        //Return true
                        return true;
                    }
                }
            }

            // Each diagonal sign pair of MoveDir maps to one grid axis: x<0,y>0 is row+1, x>0,y<0
            // is row-1, x<0,y<0 is column-1, x>0,y>0 is column+1.
            if(MoveDir.x > 0 && MoveDir.y < 0)
            {
                //Shift one one position in the 0 position of the coordinates
                int shiftTile = int.Parse(currentTile.name[0].ToString()) - 1;

                //Find the tile
                GameObject onFenceTile = GameObject.Find(shiftTile + currentTile.name[1].ToString());

                if(onFenceTile)
                {
                    //Set the Target Pos
                    if(onFenceTile.GetComponent<Tile_TileBehavior>() && onFenceTile.GetComponent<Tile_TileBehavior>().isWall == true)
                    {
                        //Stay on the spot
                        targetPos = currentTile.transform.position;

                        //Return true
                        return true;
                    }
                }
            }

            if(MoveDir.x < 0 && MoveDir.y < 0)
            {
                //Shift one one position in the 1 position of the coordinates
                int shiftTile = int.Parse(currentTile.name[1].ToString()) - 1;

                //Find the tile
                GameObject onFenceTile = GameObject.Find(currentTile.name[0].ToString() + shiftTile);

                if(onFenceTile)
                {
                    //Set the Target Pos
                    if(onFenceTile.GetComponent<Tile_TileBehavior>() && onFenceTile.GetComponent<Tile_TileBehavior>().isWall == true)
                    {
                        //Stay on the spot
                        targetPos = currentTile.transform.position;

                        //Return true
                        return true;
                    }
                }
            }

            if(MoveDir.x > 0 && MoveDir.y > 0)
            {
                //Shift one one position in the 1 position of the coordinates
                int shiftTile = int.Parse(currentTile.name[1].ToString()) + 1;

                //Find the tile
                GameObject onFenceTile = GameObject.Find(currentTile.name[0].ToString() + shiftTile);

                //Check if the tile contains a wall
                if(onFenceTile)
                {
                    //Set the Target Pos
                    if(onFenceTile.GetComponent<Tile_TileBehavior>() && onFenceTile.GetComponent<Tile_TileBehavior>().isWall == true)
                    {
                        //Stay on the spot
                        targetPos = currentTile.transform.position;

                        //Return true
                        return true;
                    }
                }
            }
        }
        // Walls are never checked while teleporting, and only the tile directly next to the player
        // is looked at, not the whole path.
        return false;
    }

    //Get the tile from coordinates
    public GameObject GetTileFromCoords(Vector2 coords)
    {
        //Store the x-axis coordinate
        int x = (int)coords.x;

        //Store the y-axis coordinate
        int y = (int)coords.y;

        //To ensure there's no outbound error
        if (x >= numRows || y >= numCols || y < 0 || x < 0)
            return null;

        //Find the tile index in the array
        int arrayIndex = (numCols * x) + y;

        //Check the tile in the array
        return tileArray[arrayIndex];
    }

    //Assign the Walk Animation on Move 
    private void AssignWalkAnimationOnMove() 
    {
        //If Mvoing towards North
        if(MoveDir.x < 0 && MoveDir.y > 0)
        {
            // The facing of the sprite child comes from the sign of its x scale. North and east
            // share the north animation, and south and west share the south one, with west and
            // east mirrored.
            playerAnim.SetBool("isWalkNorth", isMoving);
            transform.GetChild(0).transform.localScale = new Vector2(0.5f, 0.5f);
        }

        //If Moving towards South
        if (MoveDir.x > 0 && MoveDir.y < 0)
        {
            playerAnim.SetBool("isWalkSouth", isMoving);
            transform.GetChild(0).transform.localScale = new Vector2(0.5f,0.5f);
        }

        //If Moving towards West
        if (MoveDir.x < 0 && MoveDir.y < 0)
        {
            playerAnim.SetBool("isWalkSouth", isMoving);
            transform.GetChild(0).transform.localScale = new Vector2(-0.5f, 0.5f);
        }

        //If Moving towards east
        if (MoveDir.x > 0 && MoveDir.y > 0)
        {
            playerAnim.SetBool("isWalkNorth", isMoving);
            transform.GetChild(0).transform.localScale = new Vector2(-0.5f, 0.5f);
        }
    }
}
