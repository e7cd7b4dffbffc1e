/*
 * The camera's black-and-white screen effect. Its shader splits the screen at linePosition, which
 * FadeOverTime sweeps from 1 down to -1 as the menu opens.
 */
using UnityEngine;

public class BWEffect : MonoBehaviour
{
    public float linePosition;
}
