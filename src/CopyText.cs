/*
 * Mirrors the move counter text onto a TextMesh every frame, capping the shown number at 99.
 */
using UnityEngine;
using UnityEngine.UI;

public class CopyText : MonoBehaviour {

    public Text directionCounter;
    public TextMesh myText;

    public void Update()
    {
        // int.Parse throws if the counter text is not a plain integer.
        int directionCount = int.Parse(directionCounter.text);

        // there can be up to 3 digits on the move counter on the top, but the textmesh can only hold 2
        if (directionCount > 99)
            directionCount = 99;
        myText.text = directionCount.ToString();
    }
}
