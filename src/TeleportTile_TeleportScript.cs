/*
 * Links a portal tile to a partner portal and moves the player between them. Each frame Update
 * pairs a portal whose name contains TeleportTile01 with a Teleporter1-tagged object whose name
 * contains TeleportTile02, and the reverse. When the player collides and the partner is switched
 * on, TeleportPlayer places the player on the partner and steps one tile further if that tile
 * exists and is not a wall. DeactivatePortal then resets both ends. Until that reset,
 * isTeleportUsed on both portals blocks a second trigger.
 */
using UnityEngine;
using System.Collections;

public class TeleportTile_TeleportScript : MonoBehaviour {

    // Unique ID for exit teleporters
    public int teleporterID;

    // Next location teleporter will teleport player to
    public GameObject[] nextTeleporter;

    // Which teleporter should the player travel to
    public GameObject chooseTeleporter;

    // Returns array of objects containing gameObjects of a given tag
    public GameObject[] go;

    // Instance of Game Manager Direction Constants script
    public GameManager_DirectionConstants directionConstants;

    //testing portal locked/unlocked state
    public bool isActive;

    // Determines if portal should be teleporting
    public bool isTeleportActive;

    // Determines if portal has teleported player or not
    public bool isTeleportUsed;
    public bool isTeleportActivePrev;

    // The teleporter animator component
    public Animator animator;

    private AudioSource audioSource;


    // Use this for initialization
    void Start()
    {
        // Overrides any inspector value, so every instance ends with ID 1.
        teleporterID = 1;
        audioSource = GetComponent<AudioSource>();
        // Set teleport boolean to false
        isTeleportActive = false;
        isTeleportUsed = false;
        isTeleportActivePrev = false;

        chooseTeleporter = null;

        directionConstants = GameObject.Find("GameManager").GetComponent<GameManager_DirectionConstants>();
        animator = GetComponent<Animator>();
        // Locked portals get the Teleporter0 tag, which Update's search for Teleporter1 skips, so
        // they cannot be paired until UnlockTeleporter swaps the tag, layer and child visuals
        // back.
        if (!isActive)
        {
            gameObject.tag = "Teleporter0";
            gameObject.layer = LayerMask.NameToLayer("TileLayer");
            transform.GetChild(2).gameObject.SetActive(true);
            transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // If no match is found, chooseTeleporter keeps its previous value; only DeactivatePortal
        // clears it.
        if (name.Contains("TeleportTile01"))
        {
            go = GameObject.FindGameObjectsWithTag("Teleporter1");
            for (int i = 0; i < go.Length; i++)
            {
                if (go[i].name.Contains("TeleportTile02"))
                {
                    chooseTeleporter = go[i];
                    break;
                }
            }

        }
        if (name.Contains("TeleportTile02"))
        {
            go = GameObject.FindGameObjectsWithTag("Teleporter1");
            for (int i = 0; i < go.Length; i++)
            {
                if (go[i].name.Contains("TeleportTile01"))
                {
                    chooseTeleporter = go[i];
                    break;
                }
            }
        }
    }

    // Check to see collision with portals
    void OnCollisionEnter2D(Collision2D collision)
    {
        // Fires only when this portal is paired, not already used, and its partner has been
        // switched on. The player is first aimed at this portal before the coroutine moves it.
        if (collision.gameObject.tag == "Player" && chooseTeleporter != null && !isTeleportUsed && chooseTeleporter.GetComponent<TeleportTile_TeleportScript>().isTeleportActive)
        {
            GameObject collisionParent = collision.transform.gameObject;

            PlayerCharacter_IsometricMove scriptRef = collisionParent.GetComponent<PlayerCharacter_IsometricMove>();
            scriptRef.targetPos = transform.position;
            scriptRef.isTeleporting = true;

            isTeleportUsed = true;
            StartCoroutine(TeleportPlayer());
        }
    }

    void OnCollisionExit2D(Collision2D collision)
    {

    }

    IEnumerator TeleportPlayer()
    {
        GameObject player = GameObject.Find("Player");



        PlayerCharacter_IsometricMove scriptRef = player.GetComponent<PlayerCharacter_IsometricMove>();
        // The partner's name must begin with two digits, read as row then column; for example "34"
        // gives 34.
        int indexOfNext = int.Parse(chooseTeleporter.name.Substring(0, 2));

        // Suspends the coroutine until a later frame before the player is moved.
        yield return new WaitForSeconds(0);

        scriptRef.targetPos = chooseTeleporter.transform.position;
        player.transform.position = chooseTeleporter.transform.position;

        MonoSingleton<AudioManager_AudioController>.GetInstance().PlaySFX(eAudioName.PortalUse, audioSource);

        // Marking the partner used keeps the player's arrival there from triggering a return trip.
        chooseTeleporter.GetComponent<TeleportTile_TeleportScript>().isTeleportUsed = true;

        string temp = null;

        // The four direction cases are exclusive and cover every direction, so temp is always set.
        // Up-right adds 1, down-right subtracts 10, up-left adds 10 and down-left subtracts 1;
        // from "34" these give 35, 24, 44 or 33. Single-digit results are padded, so 6 becomes
        // "06". A negative result such as 3 - 10 gives "-7", which is not padded.
        if (scriptRef.MoveDir.x >= 0 && scriptRef.MoveDir.y >= 0)
        {
            indexOfNext++;
            temp += indexOfNext;
            if (temp.Length == 1)
            {
                temp = "0" + indexOfNext;
            }
        }
        else if (scriptRef.MoveDir.x >= 0 && scriptRef.MoveDir.y < 0)
        {
            indexOfNext -= 10;
            temp = indexOfNext + "";
            if (temp.Length == 1)
            {
                temp = "0" + indexOfNext;
            }
        }
        if (scriptRef.MoveDir.x < 0 && scriptRef.MoveDir.y >= 0)
        {
            indexOfNext += 10;
            temp = indexOfNext + "";
            if (temp.Length == 1)
            {
                temp = "0" + indexOfNext;
            }
        }
        else if (scriptRef.MoveDir.x < 0 && scriptRef.MoveDir.y < 0)
        {
            indexOfNext--;
            temp = indexOfNext + "";
            if (temp.Length == 1)
            {
                temp = "0" + indexOfNext;
            }
        }

        GameObject target = GameObject.Find(temp);

        // If the neighbour is missing or is a wall, the player stays on the partner, which becomes
        // its current tile.
        if (target && !target.GetComponent<Tile_TileBehavior>().isWall)
        {
            scriptRef.targetPos = GameObject.Find(temp).transform.position;
            scriptRef.isMoving = true;
        }
        else
        {
            scriptRef.isMoving = true;
            scriptRef.currentTile = chooseTeleporter;
        }

        // Runs after the move, so both ends are reset together and another portal may be switched
        // on.
        DeactivatePortal(this.gameObject);
        scriptRef.isTeleporting = false;
        StopCoroutine(TeleportPlayer());
    }

    public void UnlockTeleporter()
    {
        isActive = true;

        gameObject.tag = "Teleporter1";
        gameObject.layer = LayerMask.NameToLayer("TeleporterLayer");
        transform.GetChild(2).gameObject.SetActive(false);
        transform.GetChild(0).gameObject.SetActive(true);
    }

    public void DeactivatePortal(GameObject portal)
    {
        TeleportTile_TeleportScript currentPortalScript = portal.GetComponent<TeleportTile_TeleportScript>();

        currentPortalScript.isTeleportUsed = false;

        portal.GetComponent<Animator>().SetTrigger("Deactivate");

        // Clearing the partner's back-link before recursing stops the partner's call from
        // recursing into this portal again.
        if (currentPortalScript.chooseTeleporter)
        {
            currentPortalScript.chooseTeleporter.GetComponent<TeleportTile_TeleportScript>().chooseTeleporter = null;
            DeactivatePortal(currentPortalScript.chooseTeleporter);
        }

        currentPortalScript.chooseTeleporter = null;

        currentPortalScript.isTeleportActive = false;

        GameObject.Find("GameManager").GetComponent<GameManager_TeleportSelect>().canTurnOnPortal = true;

        // Keeps only the two-digit prefix, so Update no longer matches this portal as
        // TeleportTile01 or TeleportTile02.
        portal.name = portal.name.Substring(0, 2);
    }
}
