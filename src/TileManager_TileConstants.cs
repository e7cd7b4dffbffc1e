using UnityEngine;

/// <summary>
/// Codes must match the numbers in the level data files; the generator switches on them directly.
/// </summary>
public class TileManager_TileConstants : MonoBehaviour
{

    //Each value of a tile type enum is the code used for that tile in the level data files

    public enum TileType {
		TILE_DESTINATION_TOP 		= 200,
		TILE_NORMAL_TOP 			= 210,
        TILE_PORTAL_TOP             = 220,
        /// <summary>
        /// A locked portal uses the same prefab as TILE_PORTAL_TOP but starts inactive.
        /// </summary>
        TILE_PORTAL_LOCKED          = 221,
		TILE_FENCE_TOP 				= 230,
		TILE_PICKUP_TURN 			= 260,
		TILE_PICKUP_KEY 			= 270,
	}

    
}
