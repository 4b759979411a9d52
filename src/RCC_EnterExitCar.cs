using UnityEngine;

public class RCC_EnterExitCar : MonoBehaviour
{
    public static RCC_EnterExitCar obj;

    void Awake()
    {
        obj = this;
    }

    /// <summary>
    /// Moves on to the next level, then shows the level-complete page.
    /// </summary>
    public void CompleteOnMissions()
    {
        PlayerPrefs.SetInt("LevelNo", PlayerPrefs.GetInt("LevelNo") + 1);
        LevelComplete.obj.ShowLCPage();
    }
}
