/*
 * Identifiers for music tracks and sound effects; Count equals the number of entries.
 */
using UnityEngine;

#region Enums

public enum eAudioName
{
    MusicPurple,
    MusicGreen,
    MusicRed,
    MusicWhite,
    MainMenu,
    PortalActivate,
    PortalUse,
    KeyPickup,
    TurnPickup,
    SelectTile,
    Victory,
    Reset,
    Count
}

#endregion
