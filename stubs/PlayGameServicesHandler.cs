// Stand-in for the Play Games sign-in service: never signed in.
using UnityEngine;

/// <summary>
/// Each call only logs that the player is not signed in.
/// </summary>
public class PlayGameServicesHandler
{
    public static readonly PlayGameServicesHandler Instance = new PlayGameServicesHandler();

    public void PlayGamesButtonClick()
    {
        Debug.Log("Play Games: not signed in");
    }

    public void ShowLeaderBoard(string leaderboardId)
    {
        Debug.Log("Play Games: not signed in, no leaderboard");
    }

    public void ShowAcheivements()
    {
        Debug.Log("Play Games: not signed in, no achievements");
    }
}
