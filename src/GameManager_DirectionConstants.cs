/*
 * Holds the four isometric step vectors as editable fields; East is exactly the negation of West.
 */
using UnityEngine;

public class GameManager_DirectionConstants : MonoBehaviour {

    public Vector2 North = new Vector2(0, 1);
    public Vector2 West = new Vector2(-1, -0.5f);
    public Vector2 East = new Vector2(1, 0.5f);
    public Vector2 South = new Vector2(0.5f, -1);
	
}
