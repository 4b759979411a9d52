using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ad, store and share settings. Every scene has one; the first stays across scene loads and later
/// ones destroy themselves. There is no ad network here: an interstitial only prints, and a
/// rewarded video counts as watched.
/// </summary>
public class AdsManager : MonoBehaviour
{
    [System.Serializable]
    public class Product
    {
        public string id;

        public Product(string id)
        {
            this.id = id;
        }
    }

    public static AdsManager Instance;

    public bool isDiscountOn = true;
    public float levelFailAdDelay = 1f;
    public float levelCompleteAdDelay = 1f;
    public string shareMessage = "Catch the thieves before time runs out! Play now.";
    public string rateMessage = "Enjoying the game? Rate us five stars!";
    // rateLevels must be at least as long as shareLevels (see LevelComplete.OnNextClick).
    public List<int> shareLevels = new List<int> { 2, 6, 10 };
    public List<int> rateLevels = new List<int> { 4, 8, 12 };
    // 0 no ads, 1 unlock all, 2 to 6 the cash packs.
    public Product[] productIds =
    {
        new Product("noads"), new Product("unlockall"), new Product("cashpack1"), new Product("cashpack2"),
        new Product("cashpack3"), new Product("cashpack4"), new Product("cashpack5")
    };
    public int freeCashAmount = 500;
    public string storeUrl = "https://play.google.com/store/apps/details?id=com.samplestudiogames.driving";
    public string moreGamesUrl = "https://play.google.com/store/apps/developer?id=Sample+Studio+Games";

    void Awake()
    {
        if (Instance)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public bool IsRated
    {
        get { return PlayerPrefs.GetInt("IsRated", 0) == 1; }
    }

    public void RateGame()
    {
        Application.OpenURL(storeUrl);
        PlayerPrefs.SetInt("IsRated", 1);
    }

    public void ShowMoreGames()
    {
        Application.OpenURL(moreGamesUrl);
    }

    public void ShowToast(string msg)
    {
        Debug.Log("Toast: " + msg);
    }

    /// <summary>
    /// Where an interstitial would show for the page reached.
    /// </summary>
    public void SetStatus(ReachedPage page, int level)
    {
        Debug.Log("Ad status: " + page + ", level " + level);
    }

    public void SetStatusWithDelay(ReachedPage page, float delay, int level = 0)
    {
        StartCoroutine(StatusAfterDelay(page, delay, level));
    }

    IEnumerator StatusAfterDelay(ReachedPage page, float delay, int level)
    {
        yield return new WaitForSeconds(delay);
        SetStatus(page, level);
    }

    public void ShowRewardedVideo(RewardType type)
    {
        if (type == RewardType.DoubleReward)
        {
            GameManager.AddCash(LevelComplete.obj.earnedStuntCash);
        }
        else
        {
            GameManager.AddCash(freeCashAmount);
        }
    }
}
