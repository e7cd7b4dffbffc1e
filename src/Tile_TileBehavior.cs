using UnityEngine;

/// <summary>
/// The teleporter reads this to refuse stepping the player onto a wall after a teleport.
/// </summary>
public class Tile_TileBehavior : MonoBehaviour {

    // Used to determine whether this tile is a wall or not
    public bool isWall;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
