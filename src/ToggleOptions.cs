/*
 * Shows or hides the assigned targetUI on request; both methods do nothing when none is assigned.
 */
using UnityEngine;

public class ToggleOptions : MonoBehaviour {

    public GameObject targetUI;

    public void Open()
    {
        if (targetUI != null)
        {
            targetUI.SetActive(true);
        }
    }

    public void Close()
    {
        if (targetUI != null)
        {
            targetUI.SetActive(false);
        }
    }
}
