using UnityEngine;

/// <summary>
/// The player's cash and the costs kept in PlayerPrefs.
/// </summary>
public static class GameManager
{
    public static bool replay;

    public static void AddCash(int cash)
    {
        PlayerPrefs.SetInt("UltraRampAvailCash", GetAvailableCash() + cash);
    }

    public static int GetAvailableCash()
    {
        return PlayerPrefs.GetInt("UltraRampAvailCash", 0);
    }

    /// <summary>
    /// Returns the cost kept under id, 0 when none. The key is created with 0 on first read.
    /// </summary>
    public static int GetCost(string id)
    {
        int cost = PlayerPrefs.GetInt(id, 0);

        if (!PlayerPrefs.HasKey(id))
        {
            PlayerPrefs.SetInt(id, 0);
        }

        return cost;
    }
}
