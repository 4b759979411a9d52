/// <summary>
/// The page a player has reached, reported to AdsManager.SetStatus.
/// </summary>
public enum ReachedPage
{
    Menu,
    InGame,
    LevelComplete,
    LevelFail
}
