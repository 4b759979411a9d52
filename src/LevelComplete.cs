/*
 * Runs the end-of-level screens of a gameplay scene: the completion page, the failure background,
 * the pause page, the store and shop pages, and the share and rate popups. Start hides the
 * completion page and publishes the instance in the static obj. It also stores the current scene
 * name in Menu.loadedlevelname and may schedule the discount popup. ShowLCPage opens the page,
 * animates its widgets with iTween, pays earnedStuntCash through GameManager and raises a
 * completion counter kept in PlayerPrefs. OnNextClick and OnRetryClick test that counter against
 * AdsManager's share and rate lists, then open a popup or reload the stored scene through
 * MoveToGame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

public class LevelComplete : MonoBehaviour
{

    public Sprite[] titleimages;
    public Image titleimage;

    public GameObject LCPage;
    public GameObject nxtbtns;
    public GameObject fullboard;
    public GameObject loading;
    public GameObject storepage;
    public GameObject shoppage;
    public GameObject lcCashbtn;
    public GameObject LevelFailBg;
    public GameObject HomeButton;
    public GameObject DiscountPopUp;
    public GameObject lcFreeCoinsbtn;
    public GameObject unlockAllVehicles;
    public GameObject AwesomeImage;
    public GameObject doubleRewardbtn;
    public GameObject cashBtn;
    public GameObject pausePage;
    public GameObject pausebtn;
    public GameObject flikeBtn;
    public GameObject TryMoreBtn;
    public Text bonuscash;
    public Text damagecash;
    public Text totalcash;
    public Text availablecash;
    public Text damage;
    public int earnedStuntCash = 800;
    public Image screenshot;

    public GameObject sharepopup;
    public GameObject ratepopup;
    public Text sharetext;
    public Text ratetext;
    public Button doublereward;

    private int _damagepercentage;
    private int _damagecash;
    private float _damagebonus;
    public static int levelcash;

    public static int DiscountCount = 6;

    /// <summary>
    /// Seeds the UnlockAll and Discount keys with 0 on first run, so that both keys exist before
    /// Start reads them for the discount test.
    /// </summary>
    public void Awake()
    {
        if (!PlayerPrefs.HasKey("UnlockAll"))
        {
            PlayerPrefs.SetInt("UnlockAll", 0);
        }

        if (!PlayerPrefs.HasKey("Discount"))
        {
            PlayerPrefs.SetInt("Discount", 0);
        }

    }

    // Use this for initialization
    void Start()
    {

        // DiscountCount is static, so it survives scene reloads. It starts at 6 and Start adds one
        // after this test, so the test passes on the 1st, 7th, 13th... Start of a session: 6, 12
        // and 18 are multiples of 6. The popup also needs both flags at 0 and AdsManager's
        // discount switch on.
        if (PlayerPrefs.GetInt("UnlockAll") == 0 && PlayerPrefs.GetInt("Discount") == 0 && DiscountCount % 6 == 0 &&
            AdsManager.Instance.isDiscountOn)
        {
            // Invoke finds Delay by its string name, so renaming that method makes this call
            // silently do nothing.
            Invoke("Delay", 1.3f);
        }

        LCPage.SetActive(false);
        // obj is set in Start, not Awake, so another script's Awake cannot rely on it yet.
        obj = this;
        // Both objects are looked up by name. ShowLCPage deactivates bgmusic, so the scene needs
        // an active object called BGMusic.
        playcanvas = GameObject.Find("RCCCanvas");
        bgmusic = GameObject.Find("BGMusic");
        // MoveToGame later reloads this stored name, which is how Next and Retry return to the
        // same scene.
        Menu.loadedlevelname = Application.loadedLevelName;
        Invoke("LoadingFalse", 1);
        GameManager.GetCost("C2");

        DiscountCount++;

    }

    public void Delay()
    {

        DiscountPopUp.SetActive(true);


    }

    /// <summary>
    /// Reads the completion counter, defaulting to 0. The key is written only when absent, and the
    /// value read before that write is returned.
    /// </summary>
    public int GetLCCount()
    {
        int lcCount = PlayerPrefs.GetInt("StuntUltraCOunt", 0);

        if (!PlayerPrefs.HasKey("StuntUltraCOunt"))
        {
            PlayerPrefs.SetInt("StuntUltraCOunt", 0);
        }

        return lcCount;
    }

    /// <summary>
    /// After the first completed level the counter reads 1, after the second 2, and so on.
    /// </summary>
    public void SetCountInc()
    {
        PlayerPrefs.SetInt("StuntUltraCOunt", GetLCCount() + 1);
    }

    public void SetScreenShot(Sprite spr)
    {
        screenshot.sprite = spr;
    }

    /// <summary>
    /// Time.timeScale is global and survives a scene load, so it is restored here. Otherwise a home
    /// press made while paused would leave the menu frozen.
    /// </summary>
    public void OnHomeClick()
    {
        if (pausePage.activeInHierarchy)
        {
            pausePage.SetActive(false);
        }

        if (Time.timeScale == 0f)
        {
            Time.timeScale = 1f;
        }

        ResetVars();
        RVehicleStarter.obj.mobilecontrols.SetActive(false);
        loading.SetActive(true);
        SceneManager.LoadScene("Menu");
    }

    public void LoadingFalse()
    {
        loading.SetActive(false);
    }

    public void OnShareClickOnPopup()
    {
        FacebookHandler.Instance.Share();
        // Closing the popup also reloads the level, so the share or rate popup only delays
        // MoveToGame.
        RateNShareCLose();
    }

    public void OnRateClickOnPopup()
    {
        AdsManager.Instance.RateGame();
        RateNShareCLose();
    }

    public void RateNShareCLose()
    {
        ratepopup.SetActive(false);
        sharepopup.SetActive(false);
        MoveToGame();
    }

    public void ShowSharePopup()
    {
        sharetext.text = AdsManager.Instance.shareMessage;
        sharepopup.SetActive(true);
    }

    public void ShowRatePoup()
    {
        ratetext.text = AdsManager.Instance.rateMessage;
        ratepopup.SetActive(true);
    }

    public void ShowLevelFail()
    {
        LevelFailBg.SetActive(true);
        // Passes AdsManager's own level-fail delay and the saved LevelNo through to the ad status
        // call.
        AdsManager.Instance.SetStatusWithDelay(ReachedPage.LevelFail, AdsManager.Instance.levelFailAdDelay,
            PlayerPrefs.GetInt("LevelNo"));
    }

    /// <summary>
    /// Cleared on each ShowLCPage and set by Reward2X. OnApplicationFocus reads it to lock the
    /// double-reward button once a video has been requested.
    /// </summary>
    bool _isDoubleRewardPlayed = false;

    public void ShowLCPage()
    {
        Debug.LogError("CalllllleeeD");
        _isDoubleRewardPlayed = false;
        LCPage.SetActive(true);
        RVehicleStarter.obj.mobilecontrols.SetActive(false);

        if (AdsManager.Instance)
            AdsManager.Instance.SetStatusWithDelay(ReachedPage.LevelComplete, AdsManager.Instance.levelCompleteAdDelay, 0);

        // ScaleFrom with x, y and z at 0 grows each widget from nothing to its current scale. The
        // delays of 0.25, 0.5, 0.75 and 0.95 seconds make the widgets appear in sequence.
        iTween.ScaleFrom(AwesomeImage, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.85f, "delay", .25f,
            "easetype", iTween.EaseType.easeInOutExpo));
        iTween.ScaleFrom(doubleRewardbtn, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 1.1f, "delay", .5f,
            "easetype", iTween.EaseType.easeInOutExpo));
        iTween.ScaleFrom(cashBtn, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 1.1f, "delay", .5f, "easetype",
            iTween.EaseType.easeInOutExpo));
        // Uses children 0 and 2 of nxtbtns, so that object needs at least three children.
        iTween.ScaleFrom(nxtbtns.transform.GetChild(0).gameObject,
            iTween.Hash("x", 0, "y", 0, "z", 0, "time", 1.1f, "delay", 0.75f, "easetype", iTween.EaseType.easeInOutExpo));
        // MoveFrom starts each button at the given coordinate and slides it back to where it was
        // placed.
        iTween.MoveFrom(flikeBtn, iTween.Hash("x", -150, "time", 1.2f, "delay", 0.95f, "easetype", iTween.EaseType.easeInOutExpo));
        iTween.MoveFrom(nxtbtns.transform.GetChild(2).gameObject, iTween.Hash("x", -150, "time", 1.2f, "delay", 0.95f, "easetype", iTween.EaseType.easeInOutExpo));
        iTween.MoveFrom(lcCashbtn, iTween.Hash("x", 1500, "time", 1.2f, "delay", 0.95f, "easetype", iTween.EaseType.easeInOutExpo));
        iTween.MoveFrom(lcFreeCoinsbtn, iTween.Hash("x", 1500, "time", 1.2f, "delay", 0.95f, "easetype", iTween.EaseType.easeInOutExpo));
        iTween.MoveFrom(unlockAllVehicles, iTween.Hash("y", -150, "time", 1.2f, "delay", 0.95f, "easetype", iTween.EaseType.easeInOutExpo));
        iTween.MoveFrom(TryMoreBtn, iTween.Hash("x", 1500, "time", 1.2f, "delay", 0.95f, "easetype", iTween.EaseType.easeInOutExpo));
        // With the default earnedStuntCash of 800, the page shows 800 and the same 800 goes to
        // GameManager.AddCash.
        bonuscash.text = string.Empty + earnedStuntCash;
        GameManager.AddCash(earnedStuntCash);
        availablecash.text = string.Empty + PlayerPrefs.GetInt("UltraRampAvailCash");
        // Pulses the unlock-all button every 2 seconds, beginning 1 second after the page opens.
        InvokeRepeating("AnimateUnlockAllVehicles", 1f, 2f);

        bgmusic.SetActive(false);

        // playercarsounds is static and may be null; it is muted only when another script has set
        // it.
        if (playercarsounds)
            playercarsounds.SetActive(false);

            // The counter rises here, before Next or Retry read it, so those handlers see a count
            // that includes this completion.
            SetCountInc();
    }

    /// <summary>
    /// Unity calls this on focus changes, such as returning from a rewarded video. The button state
    /// follows the flag, and the cash label refreshes half a second later.
    /// </summary>
    void OnApplicationFocus()
    {
        if (_isDoubleRewardPlayed)
        {
            doublereward.interactable = false;
        }
        else
        {
            doublereward.interactable = true;
        }

        Invoke("UpdateCash", .5f);
    }

    public void UpdateCash()
    {
        availablecash.text = GameManager.GetAvailableCash().ToString();
    }

    /// <summary>
    /// Counts from 0 up to _damagepercentage inclusive, one step every 0.01 seconds after a
    /// one-second wait. The {0:00} format pads to two digits, so 7 shows as "07%".
    /// </summary>
    private IEnumerator AssignDamage()
    {
        yield return new WaitForSeconds(1);
        for (int i = 0; i <= _damagepercentage; i++)
        {
            yield return new WaitForSeconds(0.01f);
            damage.text = string.Format("{0:00}", i) + "%";
        }
    }

    /// <summary>
    /// Fills damage cash, bonus and total half a second apart, then bounces nxtbtns to an x scale
    /// of 1. A bonus of 12.6 formats with {0:00} as "13".
    /// </summary>
    private IEnumerator ShowLCButtons()
    {
        yield return new WaitForSeconds(0.5f);
        damagecash.text = string.Format("{0:00}", _damagecash);
        yield return new WaitForSeconds(0.5f);
        bonuscash.text = string.Format("{0:00}", _damagebonus);
        yield return new WaitForSeconds(0.5f);
        totalcash.text = GameManager.GetAvailableCash().ToString();
        yield return new WaitForSeconds(0.5f);
        iTween.ScaleTo(nxtbtns, iTween.Hash("x", 1, "time", 0.5f, "easeType", iTween.EaseType.easeOutBounce));
    }

    private void ResetVars()
    {
        EnterStartStunts.startedstunts = false;
    }

    /// <summary>
    /// rateLevels is indexed with the loop bound of shareLevels, so it needs at least as many
    /// entries. At each index a share match wins over a rate match, and the first match ends the
    /// loop. With shareLevels {3,10}, rateLevels {5,15}, a count of 5 and no rating yet, index 0
    /// opens the rate popup after 3 seconds. With no AdsManager present, the level reloads at once.
    /// </summary>
    public void OnNextClick()
    {
        int lcCount = GetLCCount();
        bool isShareConditionMet = false;
        if (AdsManager.Instance)
        {

            for (int i = 0; i < AdsManager.Instance.shareLevels.Count; i++)
            {
                if (AdsManager.Instance.shareLevels[i] == lcCount)
                {
                    Invoke("ShowSharePopup", 3);
                    isShareConditionMet = true;
                    break;
                }
                else if (AdsManager.Instance.rateLevels[i] == lcCount && !AdsManager.Instance.IsRated)
                {
                    Invoke("ShowRatePoup", 3);
                    isShareConditionMet = true;
                    break;
                }
            }
        }

        if (!isShareConditionMet)
        {
            MoveToGame();
        }
    }

    /// <summary>
    /// Same test as OnNextClick, but the popup opens after 0.5 seconds. Both handlers end in
    /// MoveToGame, which reloads the stored scene.
    /// </summary>
    public void OnRetryClick()
    {
        int lcCount = GetLCCount();
        bool isShareConditionMet = false;
        if (AdsManager.Instance)
        {

            for (int i = 0; i < AdsManager.Instance.shareLevels.Count; i++)
            {
                if (AdsManager.Instance.shareLevels[i] == lcCount)
                {
                    Invoke("ShowSharePopup", .5f);
                    isShareConditionMet = true;
                    break;
                }
                else if (AdsManager.Instance.rateLevels[i] == lcCount && !AdsManager.Instance.IsRated)
                {
                    Invoke("ShowRatePoup", .5f);
                    isShareConditionMet = true;
                    break;
                }
            }
        }

        if (!isShareConditionMet)
        {
            MoveToGame();
        }
    }

    /// <summary>
    /// Clears GameManager.replay and the stunt flag before the reload, so the new scene starts with
    /// neither set.
    /// </summary>
    void MoveToGame()
    {
        GameManager.replay = false;
        ResetVars();
        SceneManager.LoadScene(Menu.loadedlevelname);
    }

    public void ShowMoreGames()
    {
        AdsManager.Instance.ShowMoreGames();
    }

    /// <summary>
    /// The flag is set as soon as the video is requested, whether or not it is watched to the end.
    /// </summary>
    public void Reward2X()
    {
            AdsManager.Instance.ShowRewardedVideo(RewardType.DoubleReward);
            _isDoubleRewardPlayed = true;
    }

    public void FreeCashClick()
    {
        AdsManager.Instance.ShowRewardedVideo(RewardType.Coins);
    }

    public void OnShareClick()
    {
        FacebookHandler.Instance.Share();
    }

    public void OnCashClick()
    {

        ShowShopPage();
    }

    public void OnStoreClose()
    {
        storepage.SetActive(false);
        CloseShopPage();
    }

    /// <summary>
    /// Product indexes 0 to 6 go to Purchaser: no-ads, unlock-all, then the five packs. Indexes 2
    /// to 6 match the labels filled in ShowShopPage.
    /// </summary>
    public void NoAdsClick()
    {
        Purchaser.Instance.BuyProductID(0);
    }

    public void Onunlockallclick()
    {
        Purchaser.Instance.BuyProductID(1);
    }

    public void BuyPack1()
    {
        Purchaser.Instance.BuyProductID(2);
    }

    public void BuyPack2()
    {
        Purchaser.Instance.BuyProductID(3);
    }

    public void BuyPack3()
    {
        Purchaser.Instance.BuyProductID(4);
    }

    public void BuyPack4()
    {
        Purchaser.Instance.BuyProductID(5);
    }

    public void BuyPack5()
    {
        Purchaser.Instance.BuyProductID(6);
    }

    public void CloseShopPage()
    {
        shoppage.SetActive(false);
    }

    public Text pack1amt, pack2amt, pack3amt, pack4amt, pack5amt;

    /// <summary>
    /// Each label shows the string stored in PlayerPrefs under that product's id, or "BUY" when
    /// none is stored. productIds therefore needs at least seven entries.
    /// </summary>
    public void ShowShopPage()
    {
        shoppage.SetActive(true);
        pack1amt.text = PlayerPrefs.GetString(AdsManager.Instance.productIds[2].id, "BUY");
        pack2amt.text = PlayerPrefs.GetString(AdsManager.Instance.productIds[3].id, "BUY");
        pack3amt.text = PlayerPrefs.GetString(AdsManager.Instance.productIds[4].id, "BUY");
        pack4amt.text = PlayerPrefs.GetString(AdsManager.Instance.productIds[5].id, "BUY");
        pack5amt.text = PlayerPrefs.GetString(AdsManager.Instance.productIds[6].id, "BUY");
    }

    /// <summary>
    /// The share message is URL-escaped, so spaces and ampersands stay inside the text parameter.
    /// </summary>
    public void OnTweeterShareClick()
    {
        Application.OpenURL("https://twitter.com/intent/tweet?text=" + System.Uri.EscapeDataString(AdsManager.Instance.shareMessage));
    }

    public void OnWhatsappShareClick()
    {
        Application.OpenURL("https://api.whatsapp.com/send?text=" + System.Uri.EscapeDataString(AdsManager.Instance.shareMessage));
    }

    public void AnimateUnlockAllVehicles()
    {
        iTween.PunchScale(unlockAllVehicles, iTween.Hash("X", 0.5f, "y", 0.5f, "time", 0.5));
    }

    /// <summary>
    /// Toggles pause; a timeScale of 0 stops everything driven by scaled time until the page is
    /// closed.
    /// </summary>
    public void OnPauseClick()
    {
        if (!pausePage.activeInHierarchy)
        {
            pausePage.SetActive(true);
            Time.timeScale = 0f;
        }
        else
        {
            pausePage.SetActive(false);
            Time.timeScale = 1f;
        }
    }

    public void pauseClose()
    {
        pausePage.SetActive(false);
        Time.timeScale = 1f;
    }

    public void OnLCMoreGamesClick()
    {
        AdsManager.Instance.ShowMoreGames();
    }

    public void OnLCLikeClick()
    {
        Application.OpenURL("https://www.facebook.com/samplestudiogames/");

    }

    /// <summary>
    /// timeScale is restored first for the same reason as in OnHomeClick. This reloads the active
    /// scene, not Menu.loadedlevelname.
    /// </summary>
    public void pauseRetry()
    {
        Time.timeScale = 1;
        ResetVars();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void pausemoregames()
    {
        AdsManager.Instance.ShowMoreGames(); 
    }

    public static LevelComplete obj;

    GameObject playcanvas;

    GameObject bgmusic;

    public static GameObject playercarsounds;

    public Sprite citythemeimg;
    public Sprite pandorathemeimg;
}
