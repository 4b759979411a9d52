using System;
using UnityEngine;

/// <summary>
/// Shows the daily bonus popup once a calendar day. Days in a row count up, and a missed day starts
/// again at 1. Menu.ClaimButtonClick pays for the day.
/// </summary>
public class DailyBonusManager : MonoBehaviour
{
    public static DailyBonusManager obj;
    public GameObject dailyBonusPopup;
    public GameObject LanguageChangeBtn;
    public bool dailyBonusON;
    public int day;

    void Awake()
    {
        obj = this;
        string today = DateTime.Today.ToString("yyyy-MM-dd");
        string lastDate = PlayerPrefs.GetString("DailyBonusDate", "");
        if (lastDate == today)
        {
            dailyBonusON = false;
            return;
        }
        if (lastDate == DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"))
        {
            day = PlayerPrefs.GetInt("DailyBonusDay", 0) + 1;
        }
        else
        {
            day = 1;
        }
        PlayerPrefs.SetString("DailyBonusDate", today);
        PlayerPrefs.SetInt("DailyBonusDay", day);
        dailyBonusON = true;
        dailyBonusPopup.SetActive(true);
        LanguageChangeBtn.SetActive(false);
    }
}
