/*
 * Handles clicks on teleporter tiles so the player can open one pair of linked portals at a time.
 * currentTeleport holds the first portal of a pair still waiting for its partner, and
 * canTurnOnPortal turns false once a pair is complete, blocking new activations until a portal is
 * clicked again to switch it off. Activated portals share teleporterID and get a suffix appended
 * to their object name, which deactivation strips back off. Clicks are ignored while
 * Time.timeScale is 0, which is how GameManager_UISelection pauses.
 */
using UnityEngine;

public class GameManager_TeleportSelect : MonoBehaviour {

    public GameObject currentTeleport;
    public AudioSource audioSource;
    public GameObject player;
    public int teleportControllerNum;
    public bool canTurnOnPortal;
	
	void Start ()
    {
        teleportControllerNum = 0;
        currentTeleport = null;
        canTurnOnPortal = true;
        audioSource = this.GetComponent<AudioSource>();
        player = GameObject.FindGameObjectWithTag("Player");
    }
	
	void Update ()
    {
		
        if(Input.GetMouseButtonDown(0) && Time.timeScale != 0)
        {
            Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // A zero direction and zero distance make the ray test only the point under the
            // cursor, limited to the TeleporterLayer.
            RaycastHit2D hit2d = Physics2D.Raycast(touchPos, Vector2.zero, 0.0f, 1 << LayerMask.NameToLayer("TeleporterLayer"));

            // A first portal is waiting, so this click either completes the pair or switches a
            // portal off, including the waiting one itself.
            if(currentTeleport != null)
            {
                if(hit2d)
                {
                    if(!hit2d.collider.gameObject.GetComponent<TeleportTile_TeleportScript>().isTeleportActive)
                    {
                        if (canTurnOnPortal)
                        {
                            hit2d.collider.gameObject.GetComponent<TeleportTile_TeleportScript>().isTeleportActive = true;
                            hit2d.collider.gameObject.GetComponent<TeleportTile_TeleportScript>().teleporterID = teleportControllerNum;
                            currentTeleport = null;
                            // Concatenation runs left to right, so both numbers are appended as
                            // text: a tile named '34' with controller 0 becomes
                            // '34TeleportTile02'.
                            hit2d.collider.name = hit2d.collider.name + "TeleportTile" + teleportControllerNum + 2;
                            hit2d.collider.gameObject.GetComponent<Animator>().SetTrigger("ActivateDest");
                            MonoSingleton<AudioManager_AudioController>.GetInstance().PlaySFX(eAudioName.PortalActivate, audioSource);
                            canTurnOnPortal = false;
                        }
                    }
                    else
                    {
                        hit2d.collider.gameObject.GetComponent<TeleportTile_TeleportScript>().isTeleportActive = false;
                        hit2d.collider.gameObject.GetComponent<TeleportTile_TeleportScript>().isTeleportUsed = false;
                        currentTeleport = null;
                        // Keeps only the first two characters, so the original name comes back
                        // only when tile names were exactly two characters before the suffix.
                        hit2d.collider.gameObject.name = hit2d.collider.name.Substring(0, 2);
                        hit2d.collider.gameObject.GetComponent<Animator>().SetTrigger("Deactivate");
                        canTurnOnPortal = true;
                    }
                }
            }
            else
            {
                if(hit2d)
                {
                    // No portal is pending: an inactive tile other than the one the player stands
                    // on becomes the first portal of a new pair.
                    if (!hit2d.collider.gameObject.GetComponent<TeleportTile_TeleportScript>().isTeleportActive && player.GetComponent<PlayerCharacter_IsometricMove>().currentTile != hit2d.transform.gameObject)
                    {
                        if (canTurnOnPortal)
                        {
                            hit2d.collider.gameObject.GetComponent<TeleportTile_TeleportScript>().isTeleportActive = true;
                            hit2d.collider.gameObject.GetComponent<TeleportTile_TeleportScript>().teleporterID = teleportControllerNum;
                            currentTeleport = hit2d.collider.gameObject;
                            // The first portal gets the suffix '1', so the same tile '34' becomes
                            // '34TeleportTile01'.
                            currentTeleport.name = currentTeleport.name + "TeleportTile" + teleportControllerNum + "1";
                            hit2d.collider.gameObject.GetComponent<Animator>().SetTrigger("Activate");
                            MonoSingleton<AudioManager_AudioController>.GetInstance().PlaySFX(eAudioName.PortalActivate, audioSource);
                        }
                    }
                    else if(hit2d.collider.gameObject.GetComponent<TeleportTile_TeleportScript>().isTeleportActive && player.GetComponent<PlayerCharacter_IsometricMove>().currentTile != hit2d.transform.gameObject)
                    {
                        // Clicking an active portal away from the player's tile switches it off
                        // and allows activation again; unlike the pending branch, it also calls
                        // DeactivatePortal on the tile.
                        TeleportTile_TeleportScript tileScript =  hit2d.collider.gameObject.GetComponent<TeleportTile_TeleportScript>();
                        tileScript.isTeleportActive = false;
                        tileScript.isTeleportUsed = false;
                        hit2d.collider.gameObject.name = hit2d.collider.name.Substring(0, 2);
                        hit2d.collider.gameObject.GetComponent<Animator>().SetTrigger("Deactivate");
                        canTurnOnPortal = true;
                        tileScript.DeactivatePortal(hit2d.collider.gameObject);
                    }
                    else
                    {
                    }
                }
            }
        }
        
        
    }
}
