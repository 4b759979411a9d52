/*
 * Runs the main menu scene: animated buttons, a scripted camera fly-through, the store, help,
 * settings, mode and theme pages, and the loads into gameplay scenes. Awake reads the saved sound
 * setting and hides the subpages. It shows the menu at once unless DailyBonusManager has a daily
 * bonus pending; in that case ClaimButtonClick pays the bonus and then calls ShowMenu. ShowMenu
 * starts the button animations and the camera chain, which steps through Invoke from
 * moveCameraAction to CameraRotate, Cam, MovZ and XRot. The sound toggle stores 0 or 1 in
 * PlayerPrefs, and SoundSpriteUpdate applies it.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour {
	public GameObject cam;
	public Image ScreenShot;
	public GameObject title;
	public GameObject moregames;
	public GameObject settings;
	public GameObject startgame;
	public GameObject storebtn;
	public GameObject helpbtn;
	public GameObject mpage;
	public GameObject setpage;
	public GameObject storepage;
	public GameObject storeblackbg;
	public GameObject loading;
	public GameObject helppage;
	public GameObject helpblackbg;
    public GameObject ThemeSelection;
	public GameObject LocalizationDropDownBtn;
	public GameObject ModeSelectionBG;

	public Text noadscosttext;
	public Text unlockallcosttext;

	/// <summary>
	/// Static so it survives scene changes. LevelComplete writes it in Start and reloads it in
	/// MoveToGame.
	/// </summary>
	public static string loadedlevelname;

	//Daily Bonus
	public GameObject DailyBonuspopup;

	/// <summary>
	/// Seven daily amounts: index 0 pays day 1, and index 6 pays day 7 and every later day.
	/// </summary>
	public int [] dailyCoins = new int [7];

	public Text audiotxt;
	/// <summary>
	/// 1 means sound on and 0 means off. It is reloaded from PlayerPrefs in Awake and
	/// SoundSpriteUpdate.
	/// </summary>
	static int _audiovol = 1;
	public Image sound;
	public Sprite soundON;
	public Sprite soundOFF;
	void Awake()
	{
		_audiovol = PlayerPrefs.GetInt("UltraRampAudioSet",1);
		setpage.SetActive (false);
		storepage.SetActive (false);
		loading.SetActive (false);
		// Reads DailyBonusManager.obj during Awake, so that object must already be registered when
		// this runs.
		if(!DailyBonusManager.obj.dailyBonusON)
		{
			ShowMenu ();
		}
		SoundSpriteUpdate ();
		if (!PlayerPrefs.HasKey("SharedFB"))
		{
			PlayerPrefs.SetInt ("SharedFB",0); 
		}

		if (!PlayerPrefs.HasKey("SharedTwitter"))
		{
			PlayerPrefs.SetInt ("SharedTwitter", 0); 
		}

		if (!PlayerPrefs.HasKey("FollowInsta"))
		{
			PlayerPrefs.SetInt ("FollowInsta", 0); 
		}

		if (!PlayerPrefs.HasKey("SubYoutube"))
		{
			PlayerPrefs.SetInt ("SubYoutube", 0); 
		}
	}
	/// <summary>
	/// Starts a 12-second rise to y 864. The chained Invokes call CameraRotate at 2 s, Cam at 3 s,
	/// MovZ at 5 s and XRot at 6.5 s; each of those tweens has its own delay as well.
	/// </summary>
	public void moveCameraAction(){
		iTween.MoveTo (cam, iTween.Hash ("y", 864, "time", 12));
	
		Invoke ("CameraRotate", 2);
	}

	public void CameraRotate(){
		// One RotateTo for both axes: a second RotateTo on the same object would cancel the first.
		iTween.RotateTo (cam, iTween.Hash ("y", -150, "x", -6.2f, "time", 5, "delay",3.5));
		Invoke ("Cam" ,1);
	

	}
	public void Cam(){
		iTween.RotateTo (cam, iTween.Hash ("y", -128, "time", 5, "delay",3.5));
		Invoke ("MovZ" , 2);
	}
	public void MovZ(){
		// A new MoveTo cancels the running rise, so this one carries it on to 864.
		iTween.MoveTo (cam, iTween.Hash ("y", 864, "z", 482, "time", 12));
		Invoke ("XRot",1.5f);

	}

	public void XRot(){
		iTween.RotateTo (cam, iTween.Hash ("x", .2f, "y", -137, "time", 5, "delay",3.5));

	}



	/// <summary>
	/// Price labels come from PlayerPrefs under product ids 0 and 1, with "BUY" as the default. The
	/// parent is activated first, because a child cannot be visible while its parent is inactive.
	/// </summary>
	public void StoreClick()
	{

		noadscosttext.text = PlayerPrefs.GetString (AdsManager.Instance.productIds[0].id,"BUY");
		unlockallcosttext.text = PlayerPrefs.GetString (AdsManager.Instance.productIds[1].id,"BUY");
		storepage.transform.parent.gameObject.SetActive (true);
		mpage.SetActive (false);
		LocalizationDropDownBtn.SetActive (false);
		setpage.SetActive (false);
		storepage.SetActive(true);

		storeblackbg.SetActive (true);

		iTween.ScaleFrom (storepage, iTween.Hash ("x",0,"y",0,"time",0.5f));

	}
	public void OnHelpClick()
	{
		helppage.transform.parent.gameObject.SetActive (true);
		helppage.SetActive (true);
		helpblackbg.SetActive (true);
		iTween.ScaleFrom (helppage, iTween.Hash ("x",0,"y",0,"time",0.5f));


	}
	public static Menu obj;
	void Start(){
		obj = this;
        // Sends the menu status to AdsManager with a 3-second delay, only when an AdsManager
        // exists.
        if (AdsManager.Instance)
            AdsManager.Instance.SetStatusWithDelay(ReachedPage.Menu, 3);
    }
		
	/// <summary>
	/// Started from ShowMenu after 3 seconds. It loops a punch-scale on the start and more-games
	/// buttons, offset by half a second.
	/// </summary>
	void SetBlinker()
	{
		
		iTween.PunchScale (startgame, iTween.Hash ("x", 0.35f, "y", 0.35f, "looptype", iTween.LoopType.loop, "delay", 1.5f, "time", 2));
		iTween.PunchScale (moregames, iTween.Hash ("x", 0.35f, "y", 0.35f, "looptype", iTween.LoopType.loop, "delay", 2f, "time", 2));

	}
	void RestoreImg()
	{
		SetAlpha (title.GetComponent<Image>(), 1);
	}

	/// <summary>
	/// Color is a struct, so the color is copied, changed and assigned back; changing img.color.a
	/// in place would not compile.
	/// </summary>
	void SetAlpha(Image img, float val)
	{
		Color temp = img.color;
		temp.a = val;
		img.color = temp;
	}


	void Update()
	{
		if (Input.GetKeyDown (KeyCode.S)) {
			print ("SSSSS");
		}
	}

	public void OnNewPlayClick()
	{
		ModeSelectionBG.SetActive (true);
		LocalizationDropDownBtn.SetActive (false);
	}

	public void OnModeBackClick()
	{
		ModeSelectionBG.SetActive (false);
		LocalizationDropDownBtn.SetActive (true);
	}

	/// <summary>
	/// Hides the menu pages and shows the loading overlay. RampTheme and OnMissionTheme call this
	/// first and then load their scene.
	/// </summary>
	public void OnPlayClick()
	{
		iTween.PunchScale (startgame, iTween.Hash ("x", 1.1f, "y", 1.1f, "time", 0.5));
		iTween.ScaleFrom(ThemeSelection
			, iTween.Hash("x",0,"y",0,"time",0.5f)
		);
		mpage.SetActive (false);
		LocalizationDropDownBtn.SetActive (false);
		setpage.SetActive (false);

		loading.SetActive (true);
	}

    public void RampTheme()
    {
        OnPlayClick();
 
        SceneManager.LoadScene("URGame");
  
    }

	public void OnMissionTheme()
	{
		OnPlayClick();

		SceneManager.LoadScene("URGame_TaskMode");
	}

	public void onRampMoreGamesClick()
	{
		AdsManager.Instance.ShowMoreGames ();
	}

    public void ThemeSelectionOn()
    {
        ThemeSelection.SetActive(true);
       
    }

    public void GameScene()
    {
        SceneManager.LoadScene("URGame");
    }

    /// <summary>
    /// The line after LoadScene still runs, because the scene switch takes effect only after this
    /// frame.
    /// </summary>
    public void CityThemeButton()
    {
        loading.SetActive(true);
        SceneManager.LoadScene("URGame");
        ThemeSelection.SetActive(false);
    }

    public void AvatarThemeButton()
    {
        loading.SetActive(true);
        SceneManager.LoadScene("Avatar1");
        ThemeSelection.SetActive(false);
    }

    void StartGame()
    {
        loading.SetActive (true);
        SceneManager.LoadScene("URGame");
    }

    public void OnSettingsClick()
    {
        mpage.SetActive(false);
        setpage.SetActive(true);
		LocalizationDropDownBtn.SetActive (false);
        SoundSpriteUpdate();
    }

    /// <summary>
    /// Brings back the main page and closes every subpage; the theme selection page is closed only
    /// when it is showing.
    /// </summary>
    public void OnHomeClick()
    {
        mpage.SetActive(true);
		LocalizationDropDownBtn.SetActive (true);
        setpage.SetActive(false);
        storeblackbg.SetActive(false);
        storepage.SetActive(false);
        helppage.SetActive(false);
        helpblackbg.SetActive(false);

		if (ThemeSelection.activeInHierarchy) {
			ThemeSelection.SetActive (false);
		}
    }

    public void NoAdsClick()
    {
        Purchaser.Instance.BuyProductID(0);

    }

    public void Onunlockallclick()
    {
        Purchaser.Instance.BuyProductID(1);
    }

	public void OnMoreGamesClick()
	{
		AdsManager.Instance.ShowMoreGames ();
	}

    /// <summary>
    /// Flips between 0 and 1 and saves the value. SoundSpriteUpdate then reads it back and applies
    /// it.
    /// </summary>
    public void Audio_Click(){
		if(_audiovol == 1){
			_audiovol = 0;
		}else{
			_audiovol = 1;
		}
		PlayerPrefs.SetInt("UltraRampAudioSet",_audiovol);
		SoundSpriteUpdate();
    }

    //Daily Bonus
    public void ClaimButtonClick()
    {
        // The bonus flag is cleared and the popup hidden before paying out. Days 1 to 6 pay
        // dailyCoins[day-1], day 7 or more pays dailyCoins[6], and a day of 0 or less pays
        // nothing. For example, day 9 pays dailyCoins[6].
        DailyBonusManager.obj.dailyBonusON = false;
        DailyBonusManager.obj.dailyBonusPopup.SetActive(false);
		DailyBonusManager.obj.LanguageChangeBtn.SetActive (true);

        ShowMenu();
        if (DailyBonusManager.obj.day == 1)
        {
            GameManager.AddCash(dailyCoins [0]);
            AdsManager.Instance.ShowToast(dailyCoins [0]+" Cash Added Successfully");
        }
        else if (DailyBonusManager.obj.day == 2)
        {
            GameManager.AddCash(dailyCoins [1]);
            AdsManager.Instance.ShowToast(dailyCoins [1]+" Cash Added Successfully");
        }
        else if (DailyBonusManager.obj.day == 3)
        {
            GameManager.AddCash(dailyCoins [2]);
            AdsManager.Instance.ShowToast(dailyCoins [2]+" Cash Added Successfully");
        }
        else if (DailyBonusManager.obj.day == 4)
        {
            GameManager.AddCash(dailyCoins [3]);
            AdsManager.Instance.ShowToast(dailyCoins [3]+" Cash Added Successfully");
        }
        else if (DailyBonusManager.obj.day == 5)
        {
            GameManager.AddCash(dailyCoins [4]);
            AdsManager.Instance.ShowToast(dailyCoins [4]+" Cash Added Successfully");
        }
        else if (DailyBonusManager.obj.day == 6)
        {
            GameManager.AddCash(dailyCoins [5]);
            AdsManager.Instance.ShowToast(dailyCoins [5]+" Cash Added Successfully");
        }
        else if (DailyBonusManager.obj.day >= 7)
        {
            GameManager.AddCash(dailyCoins [6]);
            AdsManager.Instance.ShowToast(dailyCoins [6]+" Cash Added Successfully");
        }
    }

    /// <summary>
    /// Staggers the entrances: the title at 0.5 s, start at 0.9 s, settings at 1.3 s, more games at
    /// 1.5 s, and help, store and language at 1.7 s. Most buttons get both a slide and a scale-in.
    /// </summary>
    public void ShowMenu()
    {

        mpage.SetActive(true);
        iTween.ScaleFrom(title
            , iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easeType", iTween.EaseType.easeInOutBounce, "delay", 0.5f)
        );

		iTween.MoveFrom(settings
			, iTween.Hash("y",-100, "time", 0.5f, "easeType", iTween.EaseType.easeOutBack, "delay", 1.3f)
		);
		iTween.ScaleFrom(settings
			, iTween.Hash("x",0, "y",0, "time", 0.2f, "easeType", iTween.EaseType.easeOutBounce)
		);
		iTween.MoveFrom(moregames
			, iTween.Hash("y",-100, "time", 0.5f, "easeType", iTween.EaseType.easeOutBack, "delay", 1.5f)
		);
		iTween.ScaleFrom(moregames
			, iTween.Hash("x",0, "y",0, "time", 0.2f, "easeType", iTween.EaseType.easeOutBounce)
		);
		iTween.MoveFrom(helpbtn
			, iTween.Hash("y",-100, "time", 0.5f, "easeType", iTween.EaseType.easeOutBack, "delay", 1.7f)
		);
		iTween.ScaleFrom(helpbtn
			, iTween.Hash("x",0, "y",0, "time", 0.2f, "easeType", iTween.EaseType.easeOutBounce)
		);
		iTween.ScaleFrom(startgame
			, iTween.Hash("x",0, "y",0, "time", 0.2f, "easeType", iTween.EaseType.easeOutBounce, "delay", 0.9f)
		);
		iTween.MoveFrom(storebtn
			, iTween.Hash("y",1000, "time", 0.5f, "easeType", iTween.EaseType.easeOutBack, "delay", 1.7f)
		);
		iTween.ScaleFrom(storebtn
			, iTween.Hash("x",0, "y",0, "time", 0.2f, "easeType", iTween.EaseType.easeOutBounce)
		);

		iTween.MoveFrom(LocalizationDropDownBtn
			, iTween.Hash("y",1000, "time", 0.5f, "easeType", iTween.EaseType.easeOutBack, "delay", 1.7f)
		);
		iTween.ScaleFrom(LocalizationDropDownBtn
			, iTween.Hash("x",0, "y",0, "time", 0.5f, "easeType", iTween.EaseType.easeInOutBounce, "delay", 1.7f)
		);

		Invoke ("SetBlinker",3);
		moveCameraAction ();
    }

	public void MenuFbShare()
	{
		FacebookHandler.Instance.Share ();
	}

	/// <summary>
	/// Defaults to 1, so sound is on until the player turns it off. AudioListener.volume is global,
	/// so the setting reaches every scene.
	/// </summary>
	public void SoundSpriteUpdate(){
		_audiovol = PlayerPrefs.GetInt("UltraRampAudioSet",1);
		if(_audiovol == 0){
			AudioListener.volume = 0;
			audiotxt.text = "SOUND-OFF";
			sound.sprite = soundOFF;
		}else{
			AudioListener.volume = 1;
			audiotxt.text = "SOUND-ON";
			sound.sprite = soundON;
		}
	}

	public void GSignIn()
	{
		// These three forward straight to PlayGameServicesHandler for sign-in, leaderboards and
		// achievements.
		PlayGameServicesHandler.Instance.PlayGamesButtonClick ();
	}

	public void LeadeboardsShow()
	{
		PlayGameServicesHandler.Instance.ShowLeaderBoard (null);
	}

	public void AchivementsShow()
	{
		PlayGameServicesHandler.Instance.ShowAcheivements ();
	}
}
