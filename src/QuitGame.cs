using UnityEngine;

public class QuitGame : MonoBehaviour
{
    /// <summary>
    /// Application.Quit has no effect in the editor, where only the log shows.
    /// </summary>
    public void ClickExit()
    {
        //Quit game on click
        Application.Quit(); 

        Debug.Log("Button Clicked");
    }
}
