using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The task countdown on the timer canvas. The level fails when it reaches zero.
/// </summary>
public class Exitttt : MonoBehaviour
{
    public static Exitttt instance;
    public Text TimerText;
    public int TaskTime = 60;

    void Awake()
    {
        instance = this;
    }

    public void Delay()
    {
        TimerText.text = TaskTime.ToString();
        InvokeRepeating("CountDown", 1, 1);
    }

    /// <summary>
    /// Stops without a fail once the level-complete page is up.
    /// </summary>
    public void CountDown()
    {
        if (LevelComplete.obj.LCPage.activeInHierarchy)
        {
            CancelInvoke();
            return;
        }
        TaskTime--;
        TimerText.text = TaskTime.ToString();
        if (TaskTime <= 0)
        {
            CancelInvoke();
            LevelComplete.obj.ShowLevelFail();
        }
    }
}
