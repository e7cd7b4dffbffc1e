/*
 * Switches the tutorial's continue button and pointer arrows on and off. The display methods hand
 * off in a chain: DisplayGoalArrow hides the highlight arrows, DisplayTurnCounterArrow hides the
 * goal arrow, DisplayMovesArrow hides the turn arrow and DisplayResetArrow hides the moves arrow.
 * Calling them in that order leaves one arrow shown at a time.
 */
using UnityEngine;

public class TutorialText_ObjectsToDisplay : MonoBehaviour {

    public GameObject continueButton;
    public GameObject[] highlightIndicators;
    public GameObject goalIndicator;
    public GameObject turnIndicator;
    public GameObject resetIndicator;
    public GameObject movesIndicator;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void DisableContinueButton()
    {
        continueButton.SetActive(false);
    }

    public void EnableContinueButton()
    {
        continueButton.SetActive(true);
    }

    public void DisplayHightlightArrows()
    {
        foreach(GameObject indicators in highlightIndicators)
        {
            indicators.SetActive(true);
        }
    }

    public void DisplayTurnCounterArrow()
    {
        goalIndicator.SetActive(false);
        turnIndicator.SetActive(true);
    }

    public void DisplayGoalArrow()
    {
        foreach (GameObject indicators in highlightIndicators)
        {
            indicators.SetActive(false);
        }

        goalIndicator.SetActive(true);
    }

    public void DisplayResetArrow()
    {
        // movesIndicator may be unassigned; the reset arrow is shown either way.
        if (movesIndicator)
        {
            movesIndicator.SetActive(false);
        }

        resetIndicator.SetActive(true);
    }

    public void DisplayMovesArrow()
    {
        turnIndicator.SetActive(false);
        movesIndicator.SetActive(true);
    }

    /// <summary>
    /// Every reference is null-checked, so this works whatever subset of arrows a level assigns.
    /// </summary>
    public void DisableAllArrows()
    {
        if (highlightIndicators.Length > 0)
        {
            foreach (GameObject indicators in highlightIndicators)
            {
                if (indicators)
                {
                    indicators.SetActive(false);
                }
            }
        }

        if (turnIndicator)
        {
            turnIndicator.SetActive(false);
        }

        if (goalIndicator)
        {
            goalIndicator.SetActive(false);
        }

        if (resetIndicator)
        {
            resetIndicator.SetActive(false);
        }

        if (movesIndicator)
        {
            movesIndicator.SetActive(false);
        }
    }
}
