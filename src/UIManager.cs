/*
 * Runs the game's screen-level UI. Awake and Start prepare tweening, the level titles, screen
 * scaling, analytics, ads and ambient audio, then restore the selected pack, sub-level and theme
 * from PlayerPrefs (or seed them on first launch), opening the gameplay panel when a new player
 * starts or a saved board exists. The coin balance lives in SIS.DBManager funds, and each write to
 * the coin label re-reads it and picks a font size. Sound, ambience and haptics settings persist
 * as 0/1 ints and are mirrored in checkbox sprites and AudioSource volumes. Level completion is a
 * chain: AnimateProgress tweens the meter, its completion callback starts ShowLevelCompleteView,
 * and ResetLevelCompleteView prepares the collect buttons beforehand from two completion flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using System;
using DG.Tweening;
using TMPro;
using SimpleSQL;
using System.Linq;
using UnityEngine.Advertisements;

public partial class UIManager : MonoBehaviour {
  public RectTransform HomePanel;
  public RectTransform LevelPanel;
  public RectTransform GamePanel;
  public RectTransform PlayButton;
  public RectTransform CollectButton;
  public RectTransform CollectDoubleButton;
  public GameObject BackButton;
  public RectTransform CoinBalanceButton;
  public RectTransform MenuButton;
  public RectTransform HintButton;
  public Image LogoContainerImage;
  public Image LogoContainerProgressImage;
  public Image LogoProgressLogo;
  public Image TutorialPanel;
  public TextMeshProUGUI TutorialPanelText;
  public TextMeshProUGUI NavLabel;
  public TextMeshProUGUI CoinTextLabel;
  public Image NavBarImage;
  public Image CoinBalanceImage;
  public Image MenuButtonImage;
  public Image BackButtonImage;
  public Image HintButtonImage;
  public Image BulbImageOne;
  public Image BulbImageTwo;
  public Image HintButtonText;
  /// <summary>
  /// Start sets this to Home, except on first launch, where it is set to GamePlay just before
  /// ShowGamePlayPanel.
  /// </summary>
  Screens SelectedScreen;
  public int CurrentLevelPackIndex;
  public GameObject LetterTilePrefab;
  public float LastPackSelectedX = 0f;
  public float LastPackSelectedY = 0f;
  public Image BackgroundPanelOne;
  public Image BackgroundPanelTwo;
  public bool DarkMode = false;
  public bool TextIsDark = false;
  public bool NavBarIsDark = false;
  public int mSet1BackgroundIndex;
  public int mSet2BackgroundIndex;
  public int mSet3BackgroundIndex;
  public int mSet4BackgroundIndex;
  public int mSet5BackgroundIndex;
  public Color32 HighlightColor;
  public Color32 TertiaryColor;
  public List<Sprite> UIBackgroundImages;
  public List<Sprite> UICoinBalanceImages;
  public List<Sprite> UIMenuButtonImages;
  public List<Sprite> UIBackButtonImages;
  public List<Sprite> UISuperlativeImages;
  public List<Sprite> UISuperlativeBorderImages;
  public List<Sprite> CheckboxImages;
  public Image SoundEffectsCheck;
  public Image AmbienceCheck;
  public Image HapticsCheck;
  public Image SubLevelPanel;
  public Image SubLevelAnimationPanel;

  int SelectedLevelPackIndex_JustPlayed;
  int SelectedPackIndex_JustPlayed;
  int SelectedSubLevelIndex_JustPlayed;

  /// <summary>
  /// One-based selection indices; on later launches Start overwrites them from PlayerPrefs.
  /// </summary>
  public int SelectedLevelPackIndex = 1;
  public int SelectedPackIndex = 1;
  public int SelectedSubLevelIndex = 1;
  public int SelectedMaxLevels = 5;
  public bool StartGame = false;
  public bool HasMadeFirstMove = false;
  public float borderSize = 1.0f;
  public LevelInfo CurrentLevel;
  public LetterTile[,] m_allGamePieces;
  public Transform Board;
  public LineDrawer LineDrawer;
  public List<string> ValidWordsFound = new List<string>();
  public RectTransform Superlative;
  public Image SuperlativeRibbon;
  public Image SuperlativeText;
  public Image SuperlativeTextBorder;
  bool IsSuperlativeVisible = false;
  public bool IsShuffling = false;
  public bool IsHinting = false;
  public bool IsPanReady = false;

  public bool IsAnimatingLevelComplete = false;
  public bool IsAnimatingValidWordStar = false;
  public bool IsAnimatingRevealTiles = false;
  public GameObject GuideArrows;
  /// <summary>
  /// Static, so every instance shares it; Awake creates it.
  /// </summary>
  static System.Random rnd;
  public RectTransform ValidWordStar;
  public Image ValidWordStarBackground;
  public Image ValidWordStarBackgroundBorder;
  public TextMeshProUGUI ValidWordCount;
  int IncorrectTriesCount = 0;
  // Used for selecting tiles and calculating the containing square box
  public RectTransform PanContainer;
  // used to store incorrect tries
  public string path;
  // Level Select Panel Objects
  bool AllowCoinCollect = true;
  // Store -  fade level pack panels in and out as we scroll
  public GameObject ModalBackDrop;
// Right Side Modals
  public RectTransform StorePanelContainer;
  public RectTransform SettingsPanelContainer;
  public RectTransform SettingsPrefsPanelContainer;
  public RectTransform FreeCoinsPanelContainter;
  public bool IsStorePanelVisible = false;
// Admanager
  public AdManager AdManager;
// Level Complete View
  public Image BuddhaImage;
  public TextMeshProUGUI QuoteContent;
  public Image ProgressMeterOutlineShadow;
  public Image ProgressLabelPanel;
  public Image ProgressBG;
  public Image ProgressMeterOutline;
  public TextMeshProUGUI DebugLogText;

  public SimpleSQLManager dbManager;
  public SoundManager SoundManager;
  public SoundManager SoundManagerTwo;
  public SoundManager SoundManagerThree;
  // Click Out of page boxes
  public GameObject ClickOutBox1;
  public GameObject ClickOutBox2;
  public GameObject ClickOutBox3;
  public GameObject ClickOutBox4;

  bool openStoreAfterModalFades = false;
  bool openSettingsPrefsAfterModalFades = false;
  bool openFreeCoinsAfterModalFades= false;
  // Level Complete
  public bool currentGameWon = false;

  public RectTransform ProgressBar;
  public RectTransform ProgressMeter;
  public TextMeshProUGUI ProgressLabel;

  /// <summary>
  /// Set to 1 or 0 by ShowLevelCompleteView, depending on whether the quote panel is shown.
  /// </summary>
  int showQuoteInt = 0;

  public RectTransform QuotePanel;

  public Color32 GameControlsColor;

  private bool AnimatePackToCompleteAndUnlock = false;

  /// <summary>
  /// Awake appends 40 titles in a fixed order.
  /// </summary>
  public List<string> LevelTitles = new List<string>();

  bool IsBackGroundOneVisible = true;

  public bool LoadedGameFromSavedState = false;

  /// <summary>
  /// Initializes DOTween before any tween is started, raises the frame-rate cap to 300, fills
  /// LevelTitles and records the time of Awake.
  /// </summary>
  void Awake () {
    rnd = new System.Random();
    DG.Tweening.DOTween.Init();
    Application.targetFrameRate = 300;
    LevelTitles.Add("Awe");
    LevelTitles.Add("Purity");
    LevelTitles.Add("Curiosity");
    LevelTitles.Add("Enthusiasm");
    LevelTitles.Add("Innocence");
    LevelTitles.Add("Vigor");
    LevelTitles.Add("Focus");
    LevelTitles.Add("Love");
    LevelTitles.Add("Endurance");
    LevelTitles.Add("Independence");
    LevelTitles.Add("Idealism");
    LevelTitles.Add("Initiative");
    LevelTitles.Add("Beauty");
    LevelTitles.Add("Diligence");
    LevelTitles.Add("Joyfulness");
    LevelTitles.Add("Loyalty");
    LevelTitles.Add("Strength");
    LevelTitles.Add("Tranquility");
    LevelTitles.Add("Hope");
    LevelTitles.Add("Charisma");
    LevelTitles.Add("Appreciation");
    LevelTitles.Add("Integrity");
    LevelTitles.Add("Perseverance");
    LevelTitles.Add("Courage");
    LevelTitles.Add("Humility");
    LevelTitles.Add("Patience");
    LevelTitles.Add("Honor");
    LevelTitles.Add("Peacefulness");
    LevelTitles.Add("Generosity");
    LevelTitles.Add("Fortitude");
    LevelTitles.Add("Serenity");
    LevelTitles.Add("Simplicity");
    LevelTitles.Add("Dignity");
    LevelTitles.Add("Optimism");
    LevelTitles.Add("Devotion");
    LevelTitles.Add("Mindfulness");
    LevelTitles.Add("Gratitude");
    LevelTitles.Add("Satisfaction");
    LevelTitles.Add("Compassion");
    LevelTitles.Add("Wisdom");
    timeStamp = Time.time;
  }

  // Reports inch size to CalcAspect()
  public static float DeviceDiagonalSizeInInches()
   {
    float screenWidth = Screen.width / Screen.dpi;
    float screenHeight = Screen.height / Screen.dpi;
    float diagonalInches = Mathf.Sqrt(Mathf.Pow(screenWidth, 2) + Mathf.Pow(screenHeight, 2));

    Debug.Log("Getting device inches: "+diagonalInches);

    return diagonalInches;
  }

  /// Used to specify adjustments for tablet skinny aspect ratios
  ///
  public string aspectRatioReturn; // Contains current aspect ratio on open app

  /// <summary>
  /// Only iPhone players with a diagonal above 6.5 in are adjusted. The three tests are not
  /// else-if, so a wider screen passes each earlier test and the last match wins: aspect 0.75 runs
  /// the 0.9 block and then the 0.80 block, ending at scale 0.80 and "3/4". An aspect of 0.65 or
  /// below changes nothing.
  /// </summary>
  void CalcAspect(){
    if(Application.platform == RuntimePlatform.IPhonePlayer && DeviceDiagonalSizeInInches() > 6.5f)
    {
      RectTransform copyrightLabel = GameObject.Find("CopyrightCC").GetComponent<RectTransform>();
      float screenAspect = (float)Screen.width / Screen.height;
      // iPhone XS Max Plus 19.5:9 = 0.46153846153 / 2.16666666677
      // iPhone X 19.5:9
      // iPhone 8 Plus 16:9 = 0.56250000000 / 1.77777777778
      if(screenAspect > 0.65f)
      {
        SetTabletScaling(0.9f);
        // A zero-duration DOTween move applies the position immediately.
        copyrightLabel.DOAnchorPosY(0f, 0f);
        aspectRatioReturn = "2/3";
      }
      if(screenAspect > 0.74f)
      {
        SetTabletScaling(0.80f);
        copyrightLabel.DOAnchorPosY(-70f, 0f);
        aspectRatioReturn = "3/4";
      }
      if(screenAspect > 0.79f)
      {
        SetTabletScaling(0.76f);
        copyrightLabel.DOAnchorPosY(-100f, 0f);
        aspectRatioReturn = "4/5";
      }
    }
  }
  /// <summary>
  /// Scales the home panel, the game panel and the object named PanelWrapper at once, using
  /// zero-duration tweens.
  /// </summary>
  public void SetTabletScaling(float scale = 0.8f)
  {
    HomePanel.DOScale(scale, 0f);
    GamePanel.DOScale(scale, 0f);
    GameObject.Find("PanelWrapper").GetComponent<RectTransform>().DOScale(scale, 0f);
  }
  private string MyEscapeURL (string url)
  {
    return WWW.EscapeURL(url).Replace("+","%20");
  }
  /// <summary>
  /// Builds a mailto link whose subject carries the app version, OS and region, with an empty body,
  /// and hands it to the OS.
  /// </summary>
  public void SendEmail ()
  {
    string email = "support@telvanex.com";
    string subject = MyEscapeURL("Feedback for Word Therapy v"+Application.version+ " (" + SystemInfo.operatingSystem + ") (" + System.Globalization.RegionInfo.CurrentRegion + ")");
    string body = string.Empty;
    Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
  }

  /// Start called before the first frame update
  void Start () {

    // With multi-touch off, only a single touch is reported.
    Input.multiTouchEnabled = false;

    // Ads load only when the listed in-app purchase is absent; when it is present,
    // RestorePurchasesBlank is shown instead.
    if(!SIS.DBManager.isPurchased("com.telvanex.apollo14.coinsp6"))
    {
      RestorePurchasesBlank.SetActive(false);
      AdManager.LoadAllAds();
    }
    else
    {
      RestorePurchasesBlank.SetActive(true);
    }
    TextMeshProUGUI copyrightLabel = GameObject.Find("CopyrightCC").GetComponent<TextMeshProUGUI>();
    copyrightLabel.SetText("Word Therapy v"+Application.version+ " ©2018 Telvanex, LLC");
    CalcAspect();
    // Loads the saved first-launch date, or records now if none exists, so GetDaysPassed has a
    // reference point.
    SetStartDate();
    AppsFlyer.setAppsFlyerKey ("YOUR_APPSFLYER_DEV_KEY");
    if(Debug.isDebugBuild){
      AppsFlyer.trackRichEvent("af_test_debug_init",  new Dictionary<string,string>());
    }
    // GetDaysPassed rounds to whole days, so the engaged-user event fires only when elapsed time
    // rounds to exactly 4 (3.5 to under 4.5 days); the forced SetStartDate then restarts the count
    // from now.
    if(GetDaysPassed() == "4"){
      SetStartDate(true);
      AppsFlyer.trackRichEvent("af_engaged_user",  new Dictionary<string,string>());
    }
    AppsFlyer.setAppID ("YOUR_APP_ID");
    AppsFlyer.init ("YOUR_APPSFLYER_DEV_KEY","AppsFlyerTrackerCallbacks");
    SelectedScreen = Screens.Home;
    IsAnimatingRevealTiles = false; // Flags: anim of tiles board reveal for each new game
    // First launch selects pack 1, sub-level 1, marks both as reached in PlayerPrefs, writes
    // FirstPlay so this branch runs once, and sets the balance to 300 coins.
    if (!PlayerPrefs.HasKey("FirstPlay")) {
      SelectedLevelPackIndex = 1;
      SetSelectedPack(1, 1);
      SetSelectedSubLevel(1, 1);
      // Both launch paths write -1 to the theme keys before calling SetTheme.
      PlayerPrefs.SetInt("ThemeLevelPackIndex", -1);
      PlayerPrefs.SetInt("ThemePackIndex", -1);
      PlayerPrefs.Save();
      SetTheme(1, 1);

      PlayerPrefs.SetInt("LevelPack-1-Pack-1", 1);
      PlayerPrefs.SetInt("LevelPack-1-Pack-1-SubLevel-1", 1);

      PlayerPrefs.SetInt("FirstPlay", 1);
      PlayerPrefs.Save();
      // SetFunds replaces the balance rather than adding to it.
      SIS.DBManager.SetFunds("coins", 300);
      // At 100000 or more the font drops from 38 to 30.
      if(SIS.DBManager.GetFunds("coins") > 99999)
      {
        CoinTextLabel.fontSize = 30;
      }
      else
      {
        CoinTextLabel.fontSize = 38;
      }
      // "{0:n0}" adds group separators and no decimals; e.g. 12345 becomes "12,345" in an English
      // culture.
      CoinTextLabel.SetText(string.Format("{0:n0}",SIS.DBManager.GetFunds("coins")));
      SelectedScreen = Screens.GamePlay;/// Forces board to spawn from first game open
      ShowGamePlayPanel(0f);
    } else {
      // Later launches restore the selection through GetPlayerSetting; the sub-level key is
      // spelled "SelectedSublevelIndex", with a lowercase l.
      SelectedLevelPackIndex = GetPlayerSetting("SelectedLevelPackIndex");
      SelectedPackIndex = GetPlayerSetting("SelectedPackIndex");
      SelectedSubLevelIndex = GetPlayerSetting("SelectedSublevelIndex");
      SetSelectedPack(GetPlayerSetting("SelectedLevelPackIndex"), GetPlayerSetting("SelectedPackIndex"));
      SetSelectedSubLevel(GetPlayerSetting("SelectedPackIndex"), GetPlayerSetting("SelectedSublevelIndex"));
      // The saved theme is read before its keys are overwritten with -1, so SetTheme still
      // receives the stored values.
      int themeLevelPackIndex = GetPlayerSetting("ThemeLevelPackIndex");
      int themePackIndex = GetPlayerSetting("ThemePackIndex");
      PlayerPrefs.SetInt("ThemeLevelPackIndex", -1);
      PlayerPrefs.SetInt("ThemePackIndex", -1);
      PlayerPrefs.Save();
      SetTheme(themeLevelPackIndex, themePackIndex);
    }
    BackButton.GetComponent<Image>().DOFade(0f, 0f);
    NavLabel.SetText(String.Empty);
    HideSuperlative();
    HideValidWordStar();
    ResetLevelCompleteView();

    if (IsSoundEffectsEnabled()) {
      SoundEffectsCheck.sprite = CheckboxImages[0];
    } else {
      SoundEffectsCheck.sprite = CheckboxImages[1];
    }
    if (IsAmbienceEnabled()) {
      AmbienceCheck.sprite = CheckboxImages[0];
    } else {
      AmbienceCheck.sprite = CheckboxImages[1];
    }
    if (IsHapticsEnabled()) {
      HapticsCheck.sprite = CheckboxImages[0];
    } else {
      HapticsCheck.sprite = CheckboxImages[1];
    }
    // A separate Random seeded from a fresh Guid hash picks the ambience clip; Next(1, 101) yields
    // 1 to 100, split 1-33, 34-66 and 67-100 onto clips 0, 1 and 2, so a roll of 50 plays clip 1.
    System.Random r = new System.Random(Guid.NewGuid().GetHashCode());
    int rInt = r.Next(1, 101);
    if(rInt<=33)
    {
      SoundManagerThree.GetComponent<AudioSource>().clip = SoundManagerThree.soundClips[0];
    }
    if(rInt>= 34 && rInt<=66)
    {
      SoundManagerThree.GetComponent<AudioSource>().clip = SoundManagerThree.soundClips[1];
    }
    if(rInt>=67 && rInt<=100)
    {
      SoundManagerThree.GetComponent<AudioSource>().clip = SoundManagerThree.soundClips[2];
    }
    // Volume was already applied by IsAmbienceEnabled above, so a disabled ambience plays at 0.
    SoundManagerThree.GetComponent<AudioSource>().Play();
    // Refreshes the coin label from stored funds on both launch paths.
    if(SIS.DBManager.GetFunds("coins")>99999)
    {
      CoinTextLabel.fontSize = 30;
    }
    else
    {
      CoinTextLabel.fontSize = 38;
    }
    CoinTextLabel.SetText(string.Format("{0:n0}",SIS.DBManager.GetFunds("coins")));

    // Loads the saved board for the restored selection; a non-empty list opens the gameplay panel
    // at once.
    boardStateValues = GetSavedBoardState(SelectedLevelPackIndex, SelectedPackIndex, SelectedSubLevelIndex);
    /// INITIAL BOARD CHECK
    if(boardStateValues.Count > 0) { ShowGamePlayPanel(.0f); }
    /// IAP Checking at start up   
    if(SIS.DBManager.isPurchased("com.telvanex.apollo14.coinsp6")) { TurnOffAdsSettingCheck.GetComponent<CanvasGroup>().alpha = 0f; }

    StartCoroutine(DelayInitializeFabric());
  }
  //Functions shared through classes
  public void IncreaseFunds(int coins) {
    SIS.DBManager.IncreaseFunds("coins", coins);
    if(SIS.DBManager.GetFunds("coins")>99999)
    {
      CoinTextLabel.fontSize = 30;
    }
    else
    {
      CoinTextLabel.fontSize = 38;
    }
    CoinTextLabel.SetText(string.Format("{0:n0}",SIS.DBManager.GetFunds("coins")));
  }
  /// <summary>
  /// forceUpdate always overwrites the date with now; otherwise the saved date is reused, and only
  /// written when missing. The date is saved with DateTime.ToString and read with
  /// Convert.ToDateTime, both culture-dependent, so the text parses back under the same culture.
  /// </summary>
  void SetStartDate(bool forceUpdate = false){
    if (forceUpdate){
      startDate = DateTime.Now;
      PlayerPrefs.SetString("DateInitialized", startDate.ToString());
    }else{
      if (PlayerPrefs.HasKey("DateInitialized")){
        startDate = Convert.ToDateTime(PlayerPrefs.GetString("DateInitialized"));
      }else{
        startDate = DateTime.Now;
        PlayerPrefs.SetString("DateInitialized", startDate.ToString());
      }
    }
  }
  /// <summary>
  /// Static fields shared by every instance; startDate must be set by SetStartDate before
  /// GetDaysPassed is called.
  /// </summary>
  static DateTime startDate;
  static DateTime today;
  /// <summary>
  /// Returns elapsed days rounded to a whole-number string; e.g. 2 days 13 hours is 2.54 days and
  /// returns "3".
  /// </summary>
  public string GetDaysPassed(){
    today = System.DateTime.Now ;
    TimeSpan diff = today.Subtract(startDate); 
    return diff.TotalDays.ToString("0");
  }
  /// Settings
  public void ToggleSoundEffectsVolume() {
    const string SOUNDEFFECTS_VOLUME_OPTION = "SoundEffectsVolumne";
    if (IsSoundEffectsEnabled()) {
      SoundEffectsCheck.sprite = CheckboxImages[1];
      PlayerPrefs.SetInt(SOUNDEFFECTS_VOLUME_OPTION, 0);
      PlayerPrefs.Save();
      SoundManager.GetComponent<AudioSource>().volume = 0f;
      SoundManagerTwo.GetComponent<AudioSource>().volume = 0f;
    } else {
      SoundEffectsCheck.sprite = CheckboxImages[0];
      PlayerPrefs.SetInt(SOUNDEFFECTS_VOLUME_OPTION, 1);
      PlayerPrefs.Save();
      SoundManager.GetComponent<AudioSource>().volume = 1f;
      SoundManagerTwo.GetComponent<AudioSource>().volume = 1f;
    }
  }
  /// <summary>
  /// Same pattern as the sound-effects toggle, but it drives only the ambience source on
  /// SoundManagerThree.
  /// </summary>
  public void ToggleAmbienceVolume() {
    const string AMBIENCE_VOLUME_OPTION = "AmbienceVolumne";
    if (IsAmbienceEnabled()) {
      AmbienceCheck.sprite = CheckboxImages[1];
      PlayerPrefs.SetInt(AMBIENCE_VOLUME_OPTION, 0);
      PlayerPrefs.Save();
      SoundManagerThree.GetComponent<AudioSource>().volume = 0f;
    } else {
      AmbienceCheck.sprite = CheckboxImages[0];
      PlayerPrefs.SetInt(AMBIENCE_VOLUME_OPTION, 1);
      PlayerPrefs.Save();
      SoundManagerThree.GetComponent<AudioSource>().volume = 1f;
    }
  }
  /// <summary>
  /// Persists the haptics flag and updates its checkbox; no audio source is touched.
  /// </summary>
  public void ToggleHaptics() {
    const string HAPTICS_OPTION = "Haptics";
    if (IsHapticsEnabled()) {
      HapticsCheck.sprite = CheckboxImages[1];
      PlayerPrefs.SetInt(HAPTICS_OPTION, 0);
      PlayerPrefs.Save();
    } else {
      HapticsCheck.sprite = CheckboxImages[0];
      PlayerPrefs.SetInt(HAPTICS_OPTION, 1);
      PlayerPrefs.Save();
    }
  }
  /// <summary>
  /// Chooses one of three states. A level completed before shows "Continue", moves the double
  /// button off screen to -10000 and hides every coin image. A new level in an unfinished pack
  /// offers 5 coins, with the double button at -534. A new level that completes the pack offers 25
  /// coins, and keeps the double button only if a rewarded ad is loaded and the listed purchase is
  /// absent.
  /// </summary>
  public void ResetLevelCompleteView()
  {
    ResetLevelCompleteLogo();
    ResetQuotePanel();
    ResetProgressMeter();
    ResetCollectButtons();
    if(wasCurrentGameCompletedBefore)
    {
      CollectButtonText.SetText("Continue");
      CollectDoubleButton.DOAnchorPosY(-10000f,0f);
      CollectCoinImage.DOFade(0f, 0f);
      MovingCoinImage.DOFade(0f, 0f);
      MovingCoinImage2.DOFade(0f, 0f);
      MovingCoinImage3.DOFade(0f, 0f);
      MovingCoinImage4.DOFade(0f, 0f);
      MovingCoinImage5.DOFade(0f, 0f);
      MovingCoinImageReference.DOFade(0f, 0f);
    }
    else if(!wasCurrentPackCompleted)
    {
      CollectButtonText.SetText("Collect       5");
      CollectDoubleButton.DOAnchorPosY(-534f,0f);
      CollectCoinImage.DOFade(1f, 0f);
      MovingCoinImage.DOFade(1f, 0f);
      MovingCoinImage2.DOFade(1f, 0f);
      MovingCoinImage3.DOFade(1f, 0f);
      MovingCoinImage4.DOFade(1f, 0f);
      MovingCoinImage5.DOFade(1f, 0f);
      MovingCoinImageReference.DOFade(1f, 0f);
    }
    else
    {
      CollectButtonText.SetText("Collect       25");
      CollectDoubleButton.DOAnchorPosY(-534f,0f);
      CollectCoinImage.DOFade(1f, 0f);
      MovingCoinImage.DOFade(1f, 0f);
      MovingCoinImage2.DOFade(1f, 0f);
      MovingCoinImage3.DOFade(1f, 0f);
      MovingCoinImage4.DOFade(1f, 0f);
      MovingCoinImage5.DOFade(1f, 0f);
      MovingCoinImageReference.DOFade(1f, 0f);
      // This check overrides the -534 placement just above, so the pack-complete double button
      // depends on ad availability.
      if(AdManager.IsRewardedAdLoaded() && !SIS.DBManager.isPurchased("com.telvanex.apollo14.coinsp6"))
      {
        CollectDoubleButton.DOAnchorPosY(-534f,0f);
      }
      else
      {
        CollectDoubleButton.DOAnchorPosY(-10000f,0f);
      }
    }
  }
  /// <summary>
  /// Has a side effect: the stored 0 or 1 is written straight into both effect sources' volume, so
  /// calling it at startup syncs the audio.
  /// </summary>
  public bool IsSoundEffectsEnabled() {
    const string SOUNDEFFECTS_VOLUME_OPTION = "SoundEffectsVolumne";
    // A missing key means enabled; the key is then written as 1 so later reads find it.
    int value = 1;
    if (PlayerPrefs.HasKey(SOUNDEFFECTS_VOLUME_OPTION)) {
      value = PlayerPrefs.GetInt(SOUNDEFFECTS_VOLUME_OPTION);
    }else {
      PlayerPrefs.SetInt(SOUNDEFFECTS_VOLUME_OPTION, 1);
      PlayerPrefs.Save();
    }
    SoundManager.GetComponent<AudioSource>().volume = value;
    SoundManagerTwo.GetComponent<AudioSource>().volume = value;
    return value > 0;
  }
  /// <summary>
  /// Like IsSoundEffectsEnabled, it also applies the stored value as the ambience volume.
  /// </summary>
  public bool IsAmbienceEnabled() {
    const string AMBIENCE_VOLUME_OPTION = "AmbienceVolumne";
    int value = 1;
    if (PlayerPrefs.HasKey(AMBIENCE_VOLUME_OPTION)) {
      value = PlayerPrefs.GetInt(AMBIENCE_VOLUME_OPTION);
    } else {
      PlayerPrefs.SetInt(AMBIENCE_VOLUME_OPTION, 1);
      PlayerPrefs.Save();
    }
    SoundManagerThree.GetComponent<AudioSource>().volume = value;
    return value > 0;
  }
  /// <summary>
  /// Unlike the audio checks, this only reads the flag and seeds the default.
  /// </summary>
  public bool IsHapticsEnabled() {
    const string HAPTICS_OPTION = "Haptics";
    int value = 1;
    if (PlayerPrefs.HasKey(HAPTICS_OPTION)) {
      value = PlayerPrefs.GetInt(HAPTICS_OPTION);
    } else {
      PlayerPrefs.SetInt(HAPTICS_OPTION, 1);
      PlayerPrefs.Save();
    }
    return value > 0;
  }
  /// <summary>
  /// Snaps the meter, with no tween, to the width at the start of step levelCompleted;
  /// levelCompleted 1 gives width 0. The height stays fixed at 123.2.
  /// </summary>
  public void SetProgressBarValue (int levelCompleted, int levelPackMaxLevels){
    // With 5 levels each step is 219.6, so a full pack fills 2196.
    float offsetX = 1098f/levelPackMaxLevels;
    float offsetRealSizeDeltaStart = offsetX * (levelCompleted-1);
    float offsetRealSizeDeltaEnd = offsetX * (levelCompleted);
    ProgressMeter.DOSizeDelta(new Vector2(offsetRealSizeDeltaStart*2, 123.2f), 0f);
  }
  /// <summary>
  /// Snaps the meter to the start width, then tweens linearly to the end width; e.g. 5 levels with
  /// levelCompleted 3 goes from 878.4 to 1317.6. On completion it opens the level-complete view.
  /// </summary>
  public void AnimateProgress(int levelCompleted, int levelPackMaxLevels, float tweenDuration)
  {
    // Same division as SetProgressBarValue; both must use the same step or the tween start would
    // jump away from the bar the view already shows.
    float offsetX = 1098f/levelPackMaxLevels;
    float offsetRealSizeDeltaStart = offsetX * (levelCompleted-1);
    float offsetRealSizeDeltaEnd = offsetX * (levelCompleted);
    ProgressMeter.DOSizeDelta(new Vector2(offsetRealSizeDeltaStart*2, 123.2f), 0f);
    ProgressMeter.DOSizeDelta(
      new Vector2(offsetRealSizeDeltaEnd*2, 123.2f), tweenDuration
    ).SetEase(Ease.Linear).OnComplete(ShowLevelCompleteViewAfterTween);
  }
  /// <summary>
  /// DOTween's OnComplete takes a void callback, so this wrapper starts the coroutine, using its
  /// defaults of 0.18 s delay and quote shown.
  /// </summary>
  void ShowLevelCompleteViewAfterTween () {
    StartCoroutine(ShowLevelCompleteView());
  }
  /// <summary>
  /// Places the logo at 348 when a quote follows, otherwise at 210, then reveals logo, quote and
  /// collect button with a delay between each step. The double-collect button appears after one
  /// more delay, and only for a new level that completed its pack; with the defaults that last step
  /// comes after about 0.54 s.
  /// </summary>
  IEnumerator ShowLevelCompleteView (float delayTime = 0.18f, bool showQuote = true) {
    if(showQuote)
    {
      showQuoteInt = 1;
      LogoContainerProgressImage.gameObject.GetComponent<RectTransform>().DOAnchorPosY(348f,0f);
    }
    else
    {
      showQuoteInt = 0;
      LogoContainerProgressImage.gameObject.GetComponent<RectTransform>().DOAnchorPosY(210f,0f);
    }
    ShowLevelCompleteLogo();
    yield return new WaitForSeconds(delayTime);
    if(showQuote)
    {
      ShowQuotePanel();
      yield return new WaitForSeconds(delayTime);
    }
    ShowCollectButton();
    if(!wasCurrentGameCompletedBefore && wasCurrentPackCompleted)
    {
      yield return new WaitForSeconds(delayTime);
      ShowCollectDoubleButton();
    }
  }
  /// frequency of tap of screan dependent methods
  private float tapCooldown = 0.6f;
  private float tapTimer = 0;
  public float time = 0;
  private bool tapAllowed;
  /// <summary>
  /// Both start false; ResetLevelCompleteView and ShowLevelCompleteView read them to choose the
  /// reward path.
  /// </summary>
  private bool wasCurrentGameCompletedBefore = false;
  private bool wasCurrentPackCompleted = false;
  public Image TextPreviewBG;
  // Create a text string list
  List<string> boardStateValues = new List<string>();

  bool InterstitialLoadFunctionCalled = false;

  float timer;
  float minutes;

  public TextMeshProUGUI PlayButtonText;
  public TextMeshProUGUI CollectButtonText;
  public TextMeshProUGUI CollectDoubleButtonText;
  public TextMeshProUGUI CollectDoubleButtonSmallText;
  public Image CollectButtonContainer;
  public Image CollectButtonImage;
  public Image CollectCoinImage;
  public Image MovingCoinImage;
  public Image MovingCoinImage2;
  public Image MovingCoinImage3;
  public Image MovingCoinImage4;
  public Image MovingCoinImage5;
  public Image MovingCoinImageReference; // used to pin moving coin flights at end of anim

  public Image CollectDoubleButtonContainer;
  public Image CollectDoubleButtonImage;
  public Image CollectDoubleCoinImage;
  public Image MovingCoinImageDouble;
  public Image MovingCoinImageDouble2;
  public Image MovingCoinImageDouble3;
  public Image MovingCoinImageDouble4;
  public Image MovingCoinImageDouble5;
  public Image MovingCoinImageDoubleReference; // used to pin moving coin flights at end of anim

  public GameObject MovingCoinImageTarget; // used as the "end" or target of the coin flight

  /// <summary>
  /// Start sets its CanvasGroup alpha to 0 when the listed purchase exists.
  /// </summary>
  public GameObject TurnOffAdsSettingCheck;
  public bool LevelCompleteViewVisible = false;
  public bool IsLineDragging = false;
  /// <summary>
  /// Awake sets this to Time.time.
  /// </summary>
  float timeStamp;
  /// <summary>
  /// Start shows this object only when the listed purchase exists, and hides it otherwise.
  /// </summary>
  public GameObject RestorePurchasesBlank;
}
