/*
 * Runs one scene of a stage-based game and acts as its single shared controller, reachable through
 * the static _Manager. Awake derives difficulty from the saved level, and Start binds UI objects
 * by hierarchy path and builds one sign per stage. Buttons and gameplay callbacks then move the
 * game through start, stage completion (LittleLevelDone), death with an optional timed or ad-paid
 * revive, restart and next level. Coins are written to PlayerPrefs as they change; the best score
 * is written only when StopGame runs. Timed steps rely on Invoke delays, so their order depends on
 * those delays.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Manager : MonoBehaviour
{
    public static Manager _Manager;
    [HideInInspector]
    public bool IsStart;
    /// <summary>
    /// Number of stages per level; the last one is always the boss stage, so the default 2 means
    /// one normal stage followed by a boss.
    /// </summary>
    public int LittleLevelCount = 2;
    [HideInInspector]
    public GuillotionCtrl _GuillotineCtrl;
    [HideInInspector]
    public int LittleLevelID;
    public GameObject LittleLevelSignPrefab;
    public GameObject BossLevelSignPrefab;
    [HideInInspector]
    public bool CanShack = true;
    /// <summary>
    /// Derived from the level: 2 minus 0.1 for every full five levels, never below 0.8. Level 12
    /// gives 12/5 = 2, so 1.8; the floor is reached at level 60.
    /// </summary>
    public float KnifeDownTime;
    public int MoneyCount;
    public GameObject GuillotinePrefab;
    public GameObject GuillotineBossPrefab;
    public GameObject MoneyPrefab;
    [HideInInspector]
    public int CoinNumber;
    private Text CoinNumberText;
    /// <summary>
    /// Defaults to 1 and is replaced by the saved "Level" in Awake.
    /// </summary>
    private int LevelID = 1; 
    /// <summary>
    /// Money gathered in the current run. It is shown in BestText and reset to zero on restart or
    /// next level; it is compared with the saved best only in RecordBestMoney.
    /// </summary>
    private int BestMoney;
    public Text GetMoneyTipPrefab;
    public Text DoubleHitTipPrefab;
    private Text BestText;
    private Text LevelText;
    public Text LevelTipText;
    private Transform LittleLevelSignParent;
    private Image[] LittleLevelSigns;
    private GameObject StartPanel;
    private GameObject DiePanel;
    private GameObject RevivePanel;
    private GameObject RestartPanel;
    private Text LevelCompleteTip;
    /// <summary>
    /// Seconds left on the revive countdown; ReviveTimeGoBack divides it by 5 to drive the fill
    /// image.
    /// </summary>
    private float ReviveTime = 5;
    private bool IsWaitRevive;
    private Image ReviveTip;
    private Text DieTip;
    private HandCtrl _HandCtrl;
    private GameObject SucceseArmAnim;
    private Text SucceseTip;
    private GameObject SuccesePanel;
    private GameObject SucceseEffect;

    public Sprite Sound_On;
    public Sprite Sound_Off;
    public Sprite TapTic_On;
    public Sprite TapTic_Off;
    public AudioClip[] AllSound;
    private AudioSource _AudioSource;

    private GameObject SoundButton;
    private GameObject TapTicButton;
    private GameObject ReStoreButton;
    private GameObject NoAdSucceseTip;

    private bool CanPlaySound = true;

    /// <summary>
    /// Starts at 30, so the first interstitial can show without waiting. OnAdClose sets it to 0,
    /// and it climbs back by one per second.
    /// </summary>
    private int ChaPingTime = 30;
    void Awake()
    {
        // Under the integer division, levels 0 to 4 keep MoneyCount at 20 and KnifeDownTime at 2.
        Application.targetFrameRate = 60;
        string deviceModel = SystemInfo.deviceModel.ToLower().Trim();
        if (deviceModel == "ipad")
        {
            Camera.main.fieldOfView = 45;
        }

        Together.TGSDK.Initialize("YOUR_TGSDK_APP_KEY", "YOUR_CHANNEL_ID");// 初始化接口：前面是您的APPKEY，后面是渠道号
        Together.TGSDK.PreloadAd();// 预加载广告
                                   // 预加载广告成功回调
        Together.TGSDK.PreloadAdSuccessCallback = OnPreloadAdSuccess;
        // 预加载广告失败回调
        Together.TGSDK.PreloadAdFailedCallback = OnPreloadAdFailed;

        // Assigned before anything else can ask for _Manager; other scripts reach this instance
        // only through this field.
        _Manager = this;
        MoneyCount = 20;
        if (PlayerPrefs.HasKey("Level"))
        {
            LevelID = PlayerPrefs.GetInt("Level");
            // Integer division makes difficulty rise in steps of five levels rather than every
            // level.
            KnifeDownTime = 2f-(LevelID/5)*0.1f;
            if (KnifeDownTime<0.8f)
            {
                KnifeDownTime = 0.8f;
            }
            // Level 12 gives 20 + 2*5 = 30. The same formula is repeated in LittleLevelDone for
            // normal stages.
            MoneyCount =20+ (LevelID / 5)*5;
        }
    }

    public void OnPreloadAdSuccess(string ret)
    {
        print("广告初始化成功");
    }

    public void OnPreloadAdFailed(string error)
    {
        print("广告初始化失败");
    }

    // Use this for initialization
    void Start()
    {
        // Needs an object tagged "Player" that carries HandCtrl, or this and every later use of
        // _HandCtrl throws.
        _HandCtrl = GameObject.FindWithTag("Player").GetComponent<HandCtrl>();
        _HandCtrl.GetMoneyNextPos = new Vector3(-5.22f, 0.25f, 4.33f);

        SuccesePanel = transform.Find("SuccesePanel").gameObject;
        SucceseTip = SuccesePanel.transform.Find("SucceseTip").GetComponent<Text>();

        SucceseArmAnim = GameObject.Find("SucceseArmAnim");
        SucceseArmAnim.SetActive(false);
        SucceseAnimInitialization();
        SucceseEffect = GameObject.Find("SucceseEffect").transform.GetChild(0).gameObject;
        // Each transform.Find below resolves a fixed child path under this object, and a missing
        // child throws at once.
        CoinNumberText = transform.Find("Coin/Text").GetComponent<Text>();
        if (PlayerPrefs.HasKey("Coin"))
        {
            CoinNumber = PlayerPrefs.GetInt("Coin");
        }
        CoinNumberText.text = CoinNumber.ToString();
        LevelText = transform.Find("Level").GetComponent<Text>();

       
        StartPanel = transform.Find("StartPanel").gameObject;       
        BestText = transform.Find("BestMoneyText").GetComponent<Text>();

        if (PlayerPrefs.HasKey("Best"))
        {
            // Shows the saved best before play; StartGame replaces this text with the current
            // run's money.
            BestText.text = "Best $" + PlayerPrefs.GetInt("Best");
        }
        LittleLevelSignParent = transform.Find("LittleLevelSign");
        BornLittleLevelSign();
        DiePanel = transform.Find("DiePanel").gameObject;
        RevivePanel = DiePanel.transform.Find("RevivePanel").gameObject;
        ReviveTip = RevivePanel.transform.Find("GuangGaoButton/ReviveTip").GetComponent<Image>();
        RestartPanel = DiePanel.transform.Find("RestartPanel").gameObject;
        LevelCompleteTip = RevivePanel.transform.Find("LevelCompleteTip").GetComponent<Text>();
        DieTip = RestartPanel.transform.Find("DieTip").GetComponent<Text>();

        _AudioSource = GetComponent<AudioSource>();

        SoundButton= StartPanel.transform.Find("SoundButton").gameObject;
        TapTicButton = StartPanel.transform.Find("TapTicButton").gameObject;
        ReStoreButton= StartPanel.transform.Find("ReStoreButton").gameObject;
        NoAdSucceseTip= StartPanel.transform.Find("NoAdSucceseTip").gameObject;
        // Calls ChaPingTimeCount once per second, starting one second from now, to feed the
        // interstitial cooldown.
        InvokeRepeating("ChaPingTimeCount",1,1);
    }

    public void SucceseAnimInitialization()
    {
        // Without a saved SkinID the children stay as set in the scene. With one, every child is
        // hidden and the saved index is shown, which throws if the index exceeds the child count.
        if (PlayerPrefs.HasKey("SkinID"))
        {
            for (int i = 0; i < SucceseArmAnim.transform.childCount; i++)
            {
                SucceseArmAnim.transform.GetChild(i).gameObject.SetActive(false);
            }
            SucceseArmAnim.transform.GetChild(PlayerPrefs.GetInt("SkinID")).gameObject.SetActive(true);
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Pressing C in any build wipes every PlayerPrefs key, including level, coins, best score,
        // skin and NoAds.
        if (Input.GetKeyDown(KeyCode.C))
        {
            PlayerPrefs.DeleteAll();
            print("存档已清除");
        }
        // Runs each frame but does nothing unless a revive countdown is active.
        ReviveTimeGoBack();

    }

    void BornLittleLevelSign()
    {
        // Builds fresh sign objects each time; callers must first destroy the old ones, as
        // RestartButton does.
        LittleLevelSigns = new Image[LittleLevelCount];
        for (int i = 0; i < LittleLevelCount; i++)
        {
            if (i< LittleLevelCount - 1)
            {
                LittleLevelSigns[i] = Instantiate(LittleLevelSignPrefab, Vector2.zero, Quaternion.identity, LittleLevelSignParent).GetComponent<Image>();
            }
            else if(i== LittleLevelCount - 1)
            {
                // The last slot gets the boss prefab. The else-if condition is always true here,
                // since i never reaches LittleLevelCount.
                LittleLevelSigns[i] = Instantiate(BossLevelSignPrefab, Vector2.zero, Quaternion.identity, LittleLevelSignParent).GetComponent<Image>();
            }
           
        }
    }
    public void StartButton()
    {
        PlaySound(0);
        StartPanel.SetActive(false);
      // Play begins 0.1 s later, so IsStart stays false while the start panel closes.
      Invoke("StartGame",0.1f);
        LevelTipAnim();
    }
    private void StartGame()
    {
        IsStart = true;
        _HandCtrl.MoneyInHand.SetActive(false);
        BestText.text = "$" + BestMoney;
    }
    public void StopGame()
    {
        IsStart = false;
        // This class never assigns _GuillotineCtrl, so it must already be set when StopGame,
        // RestartButton or FuHuo runs.
        _GuillotineCtrl.KnifeStopMove();
        RecordBestMoney();
    }

    public void SetButton()
    {
        // An exact float check on the collapsed position decides the direction. Mid-tween, y is
        // neither 700 nor 550, so a press always collapses the buttons to 700.
        if (SoundButton.transform.localPosition.y == 700)
        {
            ReStoreButton.transform.DOLocalMoveY(250, 0.5f);
            SoundButton.transform.DOLocalMoveY(400, 0.5f);
            TapTicButton.transform.DOLocalMoveY(550, 0.5f);
        }
        else
        {
            ReStoreButton.transform.DOLocalMoveY(700, 0.5f);
            SoundButton.transform.DOLocalMoveY(700, 0.5f);
            TapTicButton.transform.DOLocalMoveY(700, 0.5f);
        }

       
    }
    public void MainMenuButton()
    {
        SceneManager.LoadScene(0);
    }
    public void PlaySound(int SoundID)
    {
        // SoundID must be a valid index into AllSound; callers here use 0 and 6.
        _AudioSource.clip = AllSound[SoundID];       
            _AudioSource.Play();
    }
    public void MuteButton()
    {
        CanPlaySound = !CanPlaySound;
        if (CanPlaySound)
        {
            SoundButton.GetComponent<Image>().sprite = Sound_On;
            // AudioListener.volume is global, so muting also silences SucceseEffect's own
            // AudioSource.
            AudioListener.volume = 1;
        }
        else
        {
            SoundButton.GetComponent<Image>().sprite = Sound_Off;
            AudioListener.volume = 0;
        }
    }
    public void ShackButton()
    {
        // Only flips the flag and the icon; code that reads CanShack decides whether to vibrate.
        CanShack =!CanShack;
        if (CanShack)
        {
            TapTicButton.GetComponent<Image>().sprite = TapTic_On;
        }
        else
        {
            TapTicButton.GetComponent<Image>().sprite = TapTic_Off;
        }
    }
    
    private  void LevelTipAnim()
    {
        LevelText.text = "Level-" + LevelID;
        LevelText.gameObject.SetActive(true);

        LevelTipText.text = LevelText.text;
        // Each call clones LevelTipText under LevelText's parent at its local origin; this class
        // never destroys the copies.
        GameObject Level = Instantiate(LevelTipText).gameObject;
        Level.transform.SetParent(LevelText.transform.parent);
        Level.transform.localPosition = Vector2.zero;
    }
    public void AddBestMoney(int Money)
    {
        BestMoney += Money;
        BestText.text = "$" + BestMoney;
    }
    public void CountCoin(int Coin)
    {
        CoinNumber += Coin;
        CoinNumberText.text = CoinNumber.ToString();
        // Coins are saved on every change, so they survive a restart, a revive or a quit mid-run.
        PlayerPrefs.SetInt("Coin", CoinNumber);
    }
    void RecordBestMoney()
    {
        if (!PlayerPrefs.HasKey("Best"))
        {
            PlayerPrefs.SetInt("Best", BestMoney);
        }
        else
        {
            // Keeps the larger value, so the saved best never decreases.
            if (PlayerPrefs.GetInt("Best") < BestMoney)
            {
                PlayerPrefs.SetInt("Best", BestMoney);
            }
        }
    }
    public void LittleLevelDone()
    {
        _HandCtrl.MoneyInHand.SetActive(false);
        // Once LittleLevelID reaches LittleLevelCount after the success branch, further calls do
        // nothing until LittleLevelID is reset to -1.
        if (LittleLevelID < LittleLevelCount)
        {
            if (LittleLevelID >= 0)
            {
                // An opaque grey marks a finished stage; NextLevelButton dims all signs again with
                // alpha 100.
                LittleLevelSigns[LittleLevelID].color = new Color32(73, 73, 73, 255);
            }
            // With LittleLevelCount 2 and a start of -1, the calls go to 0 (normal), 1 (boss),
            // then 2 (success).
            LittleLevelID++;
            if (LittleLevelID < LittleLevelCount - 1)
            {
                MoneyCount = 20 + (LevelID / 5) * 5;
                GameObject _Guillotine = Instantiate(GuillotinePrefab);
                _Guillotine.transform.position = new Vector3(14.75f, 0f, 8.62f);
                // A zero-length DORotate sets the angle at once, before the guillotine slides to
                // the origin over one second.
                _Guillotine.transform.DORotate(new Vector3(0f, -30.304f, 0f), 0);
                _Guillotine.transform.DOMove(Vector3.zero, 1).SetEase(Ease.Linear);
            
                // Play resumes 0.8 s after the one-second slide ends.
                Invoke("StartGame",1.8f);
            }
             else if (LittleLevelID == LittleLevelCount - 1)
            {
                // Boss stages start at 40 notes instead of 20 and add the same +5 per five levels.
                MoneyCount = 40 + (LevelID / 5) * 5;
                GameObject _Guillotine = Instantiate(GuillotineBossPrefab);
                _Guillotine.transform.position = new Vector3(16.67f, 0f, 9.74f);
                _Guillotine.transform.DORotate(new Vector3(0f, -30.304f, 0f), 0);
                _Guillotine.transform.DOMove(Vector3.zero, 1);
                Invoke("StartGame", 1.8f);
            }
            else 
            {
                SucceseArmAnim.SetActive(true);
                _HandCtrl.gameObject.SetActive(false);
                SucceseArmAnim.transform.DOMove(new Vector3(-2.33f, 3.61f, -3.41f), 1).SetDelay(1);
                SuccesePanel.gameObject.SetActive(true);               
                SucceseTip.text = "LEVEL-" + LevelID +"\nCOMPLETE";
                // Resets the two panel children first, so the bounce-scale and slide-up tweens
                // replay from the same start each time.
                SuccesePanel.transform.GetChild(0).transform.localScale = Vector2.zero;
                SuccesePanel.transform.GetChild(1).transform.localPosition = new Vector2(0, -1200);
                SuccesePanel.transform.GetChild(0).transform.DOScale(Vector3.one,1).SetEase(Ease.OutBounce);
                SuccesePanel.transform.GetChild(1).transform.DOLocalMoveY(-600,1).SetEase(Ease.OutBack);
                // Bringing back the start panel also brings back the settings buttons over the
                // success screen.
                StartPanel.SetActive(true);

                SucceseEffect.gameObject.SetActive(true);
                SucceseEffect.GetComponent<AudioSource>().Play();

                ShowChaPingGuangGao();
            }
        }
       
    }

    public void WaitRevive()
    {
        PlaySound(6);
        DiePanel.SetActive(true);
        // Only one ad-paid revive per level: after a reward ad, a second death goes straight to
        // the restart panel. RestartButton and NextLevelButton clear the flag.
        if (!IsWatchGuangGao)
        {
            RevivePanel.SetActive(true);
            ReviveTime = 5;
            ReviveTip.fillAmount = 1;
            IsWaitRevive = true;
            // The cast to float keeps the division from truncating to zero. Level 12 with 30 notes
            // taken gives 30 / (60 + 2*2*5) * 100 = 37.5, and the int cast shows "37% Complete".
            float LevelCompleteCount = ((float)_HandCtrl.GetedMoney.Count / (60+2*(LevelID / 5) * 5))*100;
            LevelCompleteTip.text = "LEVEL-"+LevelID+"\n"+ ((int)LevelCompleteCount) + "% Complete";
            RestartPanel.SetActive(false);
        }
        else
        {
            SkipButton();
        }
       
    }
    void ReviveTimeGoBack()
    {
        if (IsWaitRevive)
        {
            ReviveTime -= Time.deltaTime;
            // The fill runs from 1 to 0 over five seconds; 2.5 s left gives 0.5.
            ReviveTip.fillAmount = ReviveTime/5;
            if(ReviveTime<=0)
            {
                // Cleared before SkipButton, so the countdown ends only once.
                IsWaitRevive = false;
                SkipButton();
            }
        }
    }
    public void SkipButton()
    {
        RevivePanel.SetActive(false);
        // Shows the money of this run, which is not the saved best score.
        DieTip.text = "LEVEL-" + LevelID + "\nBEST:" + BestMoney;
        RestartPanel.SetActive(true);
    }
    bool IsWatchGuangGao;
    public void RestartButton()
    {
        PlaySound(0);
        IsWatchGuangGao = false;
        StartPanel.SetActive(false);
        DiePanel.gameObject.SetActive(false);      
        // Set before the signs are rebuilt, so the next LittleLevelDone starts again at stage 0
        // without greying anything.
        LittleLevelID = -1;
        for (int i = 0; i < LittleLevelCount; i++)
        {
            // Old signs are destroyed before BornLittleLevelSign makes new ones, so none are
            // duplicated under the parent.
            Destroy(LittleLevelSigns[i].gameObject);
        }
        BornLittleLevelSign();

        // Destroys the objects first, then clears the list, so no destroyed references remain in
        // it.
        for (int i = 0; i < _HandCtrl.GetedMoney.Count; i++)
        {
            Destroy(_HandCtrl.GetedMoney[i].gameObject);
        }
        _HandCtrl.GetedMoney.Clear();
        for (int i = 0; i < _GuillotineCtrl.BornedMoney.Count; i++)
        {
            Destroy(_GuillotineCtrl.BornedMoney[i].gameObject);
        }
        _GuillotineCtrl.BornedMoney.Clear();
        // Called after BornedMoney is emptied, so the guillotine's money is rebuilt from an empty
        // list.
        _GuillotineCtrl.ChickMoney();
        BestMoney = 0;
        BestText.text = "$" + BestMoney;
        _HandCtrl.Restart();
        _HandCtrl.GetMoneyNextPos = new Vector3(-5.22f, 0.25f, 4.33f);
        _HandCtrl.MoneyInHand.SetActive(false);
        // The level banner appears at 1.3 s and play starts at 1.5 s, so the banner always shows
        // first.
        Invoke("LevelTipAnim", 1.3f);
        Invoke("StartGame", 1.5f);

    }
    public void NextLevelButton()
    {
        LevelID++;
        IsWatchGuangGao = false;
        if (PlayerPrefs.HasKey("Level"))
        {
            // The saved level only rises, so replaying does not lower saved progress.
            if (LevelID > PlayerPrefs.GetInt("Level"))
            {
                PlayerPrefs.SetInt("Level", LevelID);
            }
        }
        else
        {
            PlayerPrefs.SetInt("Level", LevelID);
        }

        PlaySound(0);
        
        StartPanel.SetActive(false);
        SuccesePanel.gameObject.SetActive(false);
        SucceseEffect.gameObject.SetActive(false);
        // Uses the same formula as Awake, so difficulty after advancing matches what a fresh
        // launch would load.
        KnifeDownTime = 2f - (LevelID / 5) * 0.1f;
        if (KnifeDownTime < 0.8f)
        {
            KnifeDownTime = 0.8f;
        }
        LittleLevelID = -1;
        // With LittleLevelID at -1, this spawns the first normal guillotine and sets MoneyCount
        // for it.
        LittleLevelDone();
        for (int i = 0; i < LittleLevelCount; i++)
        {
            // Runs after LittleLevelDone, so all signs, including any greyed in the last level,
            // end up dim.
            LittleLevelSigns[i].color = new Color32(73, 73, 73, 100);
        }
        BestMoney = 0;
        BestText.text = "$" + BestMoney;
        for (int i = 0; i < _HandCtrl.GetedMoney.Count; i++)
        {
            Destroy(_HandCtrl.GetedMoney[i].gameObject);
        }
        _HandCtrl.GetedMoney.Clear();
        _HandCtrl.GetMoneyNextPos = new Vector3(-5.22f, 0.25f, 4.33f);
        _HandCtrl.MoneyInHand.SetActive(false);
        _HandCtrl.gameObject.SetActive(true);
        _HandCtrl.Initialization();
        _HandCtrl.MoneyTableMove();

        SucceseArmAnim.SetActive(false);
        // Puts the arm back at its start point so the next success tween moves it from the same
        // place.
        SucceseArmAnim.transform.position = new Vector3(-10.89f, 0.83f, -3.14f);
        Invoke("LevelTipAnim", 1.3f);
        Invoke("StartGame", 1.5f);
    }
    public void FuHuo()
    {
        PlaySound(0);
        StartPanel.SetActive(false);
        DiePanel.gameObject.SetActive(false);
        // Unlike RestartButton, the collected money is kept, the stage does not change and the
        // guillotine's money is untouched.
        _HandCtrl.Restart();
        _HandCtrl.GetMoneyNextPos = new Vector3(-5.22f, 0.25f, 4.33f);
        _HandCtrl.MoneyInHand.SetActive(false);
        _HandCtrl.GetMoneyCountInOneRound = 0;
        _GuillotineCtrl.KnifeMove();    
        // Play resumes after a shorter delay than on restart, once the knife is moving again.
        Invoke("StartGame", 0.5f);
    }
    private void ChaPingTimeCount()
    {
        ChaPingTime++;
        // Clamped so the exact check against 30 in ShowChaPingGuangGao can still succeed after
        // long waits.
        if (ChaPingTime > 30)
        {
            ChaPingTime = 30;
        }
    }
    void ShowChaPingGuangGao()
    {
        // A saved "NoAds" key skips interstitials entirely; ShowNoAdSucceseTip only shows the tip
        // and does not set this key.
        if (!PlayerPrefs.HasKey("NoAds"))
        {
            // When no ad can be shown, the counter stays at 30, so the next level completion tries
            // again.
            if (ChaPingTime == 30)
            {
                print("插屏广告");

                if (Together.TGSDK.CouldShowAd("YOUR_INTERSTITIAL_SCENE_ID"))
                {
                    print("播广告");
                    Together.TGSDK.ShowAd("YOUR_INTERSTITIAL_SCENE_ID");
                }
                Together.TGSDK.AdCloseCallback = OnAdClose;



            }
        }
    }
    public void OnAdClose(string ret)
    {
        print("关闭插屏广告");
        ChaPingTime = 0;
    }

    public void ShowGuangGao()
    {
        print("按下播广告按钮");
        if (Together.TGSDK.CouldShowAd("YOUR_REWARD_SCENE_ID"))
        {
            print("播广告");
            Together.TGSDK.ShowAd("YOUR_REWARD_SCENE_ID");
        }
        // The reward callback is assigned after ShowAd is called, and the reward path revives
        // through FuHuo.
        Together.TGSDK.AdRewardSuccessCallback = OnAdRewardSuccess;
        
    }
    public void OnAdRewardSuccess(string ret)
    {
        print("播放完成");
        // Set before FuHuo, so a second death in this level goes straight to the restart panel.
        IsWatchGuangGao = true;
        FuHuo();       
    }
    public void ShowNoAdSucceseTip()
    {
        NoAdSucceseTip.gameObject.SetActive(true);
    }
}
