using UnityEngine;

public class EnterStartStunts : MonoBehaviour
{
    /// <summary>
    /// Static, so it survives a scene load until LevelComplete clears it.
    /// </summary>
    public static bool startedstunts;
}
