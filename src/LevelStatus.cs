/*
 * Two-state enum marking a level as passed or having no status.
 */
#region Enums

public enum LevelStatus
{
    LEVEL_STATUS_PASSED,
    LEVEL_STATUS_NONE
}
#endregion
