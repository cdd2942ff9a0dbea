// Each test loads the scene through the example, as the start command does, and plays typed lines.
using System.IO;
using System.Linq;
using Facebook.Unity;
using Together;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Parallelization is turned off for the whole assembly, and these tests depend on that. They share
/// static state: Manager._Manager, the PlayerPrefs file, Time.timeScale, AudioListener.volume and
/// Console output.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Collects everything written to Console during one test. xUnit makes a new instance per test,
    /// so each test starts with an empty writer. Assertions look in it for lines such as
    /// "Handheld.Vibrate", "FB.ActivateApp" and "TGSDK.ShowAd: ...".
    /// </summary>
    StringWriter output = new StringWriter();

    public GameTests()
    {
        // Saved progress goes to one fixed file under the temp folder and is wiped here, so each
        // test starts with no saved Level, Coin, Best or NoAds unless it sets them before
        // launching.
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "guillotine-tests", "PlayerPrefs.txt");
        PlayerPrefs.DeleteAll();
        // Time runs at normal speed at the start of each test, even if an earlier test ended while
        // hidden, because the hide test shows that hiding freezes the bar.
        Time.timeScale = 1;
        System.Console.SetOut(output);
    }

    /// <summary>
    /// These accessors look the objects up again on every use, because the scene can be reloaded;
    /// the main menu test shows that Game then returns a different Manager.
    /// </summary>
    static Manager Game => Manager._Manager;
    static HandCtrl Hand => GameObject.FindWithTag("Player").GetComponent<HandCtrl>();
    /// <summary>
    /// The fill of the knife-down tip image is used as the countdown to the next blade. It is high
    /// just after the blade resets, falls while time runs, and is near 0 just before the blade
    /// drops.
    /// </summary>
    static float Bar => Game._GuillotineCtrl.transform.Find("Tip/KnifeDownTip/KnifeDownTipImage").GetComponent<Image>().fillAmount;
    static Transform StartPanel => Game.transform.Find("StartPanel");

    /// <summary>
    /// Runs each scripted line in order and returns only the screen after the last one. Screen
    /// lines read "Name: text", so tests match on those or split on '\n'.
    /// </summary>
    static string Play(params string[] lines)
    {
        foreach (string line in lines)
            Program.Play(line);
        return Program.Screen();
    }

    static string Start()
    {
        // Start relaunches the scene, which resets any scene left by an earlier test. IsStart
        // turns true only after the 0.1 s wait, as the StartButton test shows.
        Program.Launch();
        return Play("click StartButton", "wait 0.1");
    }

    static void WaitFor(System.Func<bool> ready)
    {
        // Checks the condition before each 0.05 s step, for at most 400 steps (20 s of game time),
        // then asserts. A condition that never holds fails the test instead of looping forever.
        for (int i = 0; i < 400 && !ready(); i++)
            Play("wait 0.05");
        Assert.True(ready());
    }

    // Holds while the blades are further off than the hold: the first falls as the bar empties, the
    // boss's second 0.2 s later, and it is still down when the bar fills again.
    static void ClearStage()
    {
        int stage = Game.LittleLevelID;
        // The loop ends as soon as LittleLevelID moves past the recorded stage, or after 200
        // holds.
        for (int i = 0; i < 200 && Game.LittleLevelID == stage; i++)
        {
            // Waits for a running round with the bar over half full, and, on the boss, for
            // Knife_01 at or above y 6. Because && binds tighter than ||, a stage change on its
            // own also ends the wait.
            WaitFor(() => Game.IsStart && Bar > 0.5f && !(Game._GuillotineCtrl is GuillotineBoss b && b.Knife_01.localPosition.y < 6) || Game.LittleLevelID != stage);
            Play("hold 0.4");
        }
    }

    // Holds from just before a blade, with no grab yet in the round, so no stun saves the hand.
    static void Die()
    {
        // A bar between 0 and 0.3 means the blade is close. Requiring zero grabs this round rules
        // out the sixth-grab stun, so the 1 s hold is still down when the blade falls.
        WaitFor(() => Game.IsStart && Bar > 0 && Bar < 0.3f && Hand.GetMoneyCountInOneRound == 0);
        Play("hold 1");
        Assert.False(Game.IsStart);
    }

    [Fact]
    public void LaunchReadsSavedProgressAndStartsTheFirstGuillotine()
    {
        // Level 12 is saved before launch. The expected pairs of blade time and notes are 1.8 s
        // and 30 here, 1.9 s and 25 at level 5, 0.8 s and 90 at level 70, and 20 notes at level 1.
        PlayerPrefs.SetInt("Level", 12);
        PlayerPrefs.SetInt("Coin", 5);
        PlayerPrefs.SetInt("Best", 900);
        PlayerPrefs.SetInt("SkinID", 0);
        Program.Launch();
        string screen = Play("wait 1");
        Assert.Equal(1.8f, Game.KnifeDownTime, 3);
        Assert.Contains("RestMoneyCountText: 30", screen);
        Assert.Contains("Text: 5", screen);
        Assert.Contains("BestMoneyText: Best $900", screen);
        // There are two stage markers per level, matching the two ClearStage calls that finish a
        // level.
        Assert.Equal(2, Game.transform.Find("LittleLevelSign").childCount);
        Assert.InRange(Bar, 0.4f, 0.5f);
        Assert.True(TGSDK.CouldShowAd("YOUR_REWARD_SCENE_ID"));
        Assert.True(FB.IsInitialized);
        Assert.Contains("FB.ActivateApp", output.ToString());
    }

    [Fact]
    public void StartButtonShowsTheLevelTipAndStartsPlay()
    {
        Program.Launch();
        string screen = Play("click StartButton");
        Assert.Contains("LevelTip: Level-1", screen);
        Assert.DoesNotContain("SoundButton", screen);
        Assert.False(Game.IsStart);
        Play("wait 0.1");
        Assert.True(Game.IsStart);
    }

    [Fact]
    public void HoldingGrabsNotesThatPayMoreEachTime()
    {
        Start();
        // Holding 0.7 s grabs 5 of the 20 notes, leaving 15. Only one praise line appears, because
        // praise starts at the fifth grab.
        string screen = Play("hold 0.7");
        Assert.Equal(5, Hand.GetedMoney.Count);
        Assert.Contains("RestMoneyCountText: 15", screen);
        // The fourth note is yellow: $400 twice and a coin, saved at once.
        Assert.Contains("GetMoneyTip: + $400 X2", screen);
        Assert.Contains("BestMoneyText: $1900", screen);
        Assert.Equal(1, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(new[] { "DoubleHitTip: Good" }, screen.Split('\n').Where(l => l.Contains("DoubleHitTip")).Select(l => l.Trim()));
    }

    [Fact]
    public void TheBladeHitsAHeldHandThenOffersReviveThenRestart()
    {
        Start();
        Die();
        // Vibration is on by default, so the hit writes Handheld.Vibrate.
        Assert.Contains("Handheld.Vibrate", output.ToString());
        Assert.InRange(PlayerPrefs.GetInt("Best"), 100, 1900);
        string screen = Play("wait 2.1");
        // The percentage is the grab count over 60, times 100, truncated by the int cast; for
        // example, 6 grabs gives 10%. Five more seconds closes the revive offer and shows DieTip.
        Assert.Contains("LevelCompleteTip: LEVEL-1 " + (int)(Hand.GetedMoney.Count / 60f * 100) + "% Complete", screen);
        screen = Play("wait 5");
        Assert.DoesNotContain("LevelCompleteTip", screen);
        Assert.Contains("DieTip: LEVEL-1 BEST:", screen);
    }

    [Fact]
    public void TheSixthGrabInARoundStunsTheGuillotineForOneBladeTime()
    {
        Start();
        GameObject stun = Game._GuillotineCtrl.transform.Find("BadWood/StunEffect").gameObject;
        // Five grabs after 0.7 s are not enough for a stun; the 0.2 s that follows gives the sixth
        // grab and the stun.
        Play("hold 0.7");
        Assert.False(stun.activeInHierarchy);
        Play("hold 0.2");
        Assert.Equal(6, Hand.GetedMoney.Count);
        Assert.True(stun.activeInHierarchy);
        // Without the stun the blade would fall at 2 s.
        Play("hold 1.2");
        Assert.True(Game.IsStart);
        Assert.DoesNotContain("Handheld.Vibrate", output.ToString());
        // The boss's second blade falls too on the first drop after the stun.
        ClearStage();
        // Waits for the boss stage with a nearly full bar and its second blade at rest at y 6, so
        // the 0.9 s hold again reaches six grabs before any blade falls.
        WaitFor(() => Game._GuillotineCtrl is GuillotineBoss b && Game.IsStart && Bar > 0.9f && b.Knife_01.localPosition.y == 6);
        GuillotineBoss boss = (GuillotineBoss)Game._GuillotineCtrl;
        Play("hold 0.9");
        stun = boss.transform.Find("BadWood/StunEffect").gameObject;
        Assert.True(stun.activeInHierarchy);
        WaitFor(() => !stun.activeInHierarchy);
        // Samples Knife_01 every 0.05 s for 0.5 s after the stun ends. Any height below 6 shows
        // that the second blade dropped.
        float lowest = 6;
        for (int i = 0; i < 10; i++)
        {
            Play("wait 0.05");
            lowest = System.Math.Min(lowest, boss.Knife_01.localPosition.y);
        }
        Assert.True(lowest < 6);
    }

    [Fact]
    public void ClearingTheStageBringsTheBossThenLevelCompleteWithTheInterstitial()
    {
        Start();
        ClearStage();
        string screen = Play("wait 1");
        GuillotineBoss boss = Assert.IsType<GuillotineBoss>(Game._GuillotineCtrl);
        Assert.Contains("RestMoneyCountText: 40", screen);
        // The crown is expected to sit exactly at the boss's CrownPos child.
        Assert.True(GameObject.Find("Crown").transform.position == boss.transform.Find("CrownPos").position);
        Assert.NotNull(boss.Knife_01);
        ClearStage();
        screen = Play("wait 1");
        Assert.Contains("SucceseTip: LEVEL-1 COMPLETE", screen);
        Assert.Contains("TGSDK.ShowAd: YOUR_INTERSTITIAL_SCENE_ID", output.ToString());
    }

    [Fact]
    public void NextLevelIsSavedWithAFasterBladeAndMoreNotes()
    {
        PlayerPrefs.SetInt("Level", 4);
        Start();
        ClearStage();
        ClearStage();
        // After both stages, Next saves level 5 and starts it with the level 5 blade time and note
        // count.
        string screen = Play("wait 1", "click NextLevelButton", "wait 2");
        Assert.Equal(5, PlayerPrefs.GetInt("Level"));
        Assert.Equal(1.9f, Game.KnifeDownTime, 3);
        Assert.Contains("RestMoneyCountText: 25", screen);
        Assert.Contains("Level: Level-5", screen);
        Assert.True(Game.IsStart);
    }

    [Fact]
    public void RestartBeginsTheSameLevelFromItsFirstStageAtZero()
    {
        Start();
        ClearStage();
        Die();
        // 7.2 s covers the 2.1 s until the revive offer plus the 5 s until DieTip. The restart
        // then returns to stage 0 of the same level.
        string screen = Play("wait 7.2", "click RestartButton", "wait 3.2");
        Assert.IsNotType<GuillotineBoss>(Game._GuillotineCtrl);
        Assert.Equal(0, Game.LittleLevelID);
        Assert.Equal("RestMoneyCountText: 20", screen.Split('\n').Single(l => l.Contains("RestMoneyCountText")).Trim());
        Assert.Contains("BestMoneyText: $0", screen);
        Assert.Empty(Hand.GetedMoney);
        Assert.True(Game.IsStart);
    }

    [Fact]
    public void TheRewardedAdRevivesOnceAnAttempt()
    {
        Start();
        Die();
        // ShowGuangGao asks for the rewarded ad, and the scripted callback grants the revive. Play
        // then resumes with the same notes still on the guillotine.
        Play("wait 2.1", "click ShowGuangGao");
        Assert.Contains("TGSDK.ShowAd: YOUR_REWARD_SCENE_ID", output.ToString());
        int left = Game._GuillotineCtrl.BornedMoney.Count;
        string screen = Play("ad AdRewardSuccessCallback", "wait 0.6");
        Assert.DoesNotContain("LevelCompleteTip", screen);
        Assert.True(Game.IsStart);
        Assert.Equal(left, Game._GuillotineCtrl.BornedMoney.Count);
        Die();
        // A second death in the same attempt skips the revive offer and goes straight to DieTip.
        screen = Play("wait 2.1");
        Assert.DoesNotContain("LevelCompleteTip", screen);
        Assert.Contains("DieTip: LEVEL-1", screen);
        // A restart is a new attempt, with a revive again.
        Play("click RestartButton", "wait 3");
        Die();
        Assert.Contains("LevelCompleteTip: LEVEL-1", Play("wait 2.1"));
    }

    [Fact]
    public void SettingsMoveTheButtonsAndTurnSoundAndVibrationOffAndOn()
    {
        Program.Launch();
        Play("click SetButton", "wait 0.6");
        // The first SetButton click slides three buttons to these heights; the second slides them
        // back, with Sound returning to 700.
        Assert.Equal(new[] { 400f, 550f, 250f }, new[] { "SoundButton", "TapTicButton", "ReStoreButton" }.Select(b => StartPanel.Find(b).localPosition.y));
        Play("click SetButton", "wait 0.6");
        Assert.Equal(700, StartPanel.Find("SoundButton").localPosition.y);
        Assert.Contains("SoundButton: Sound_Off", Play("click MuteButton"));
        Assert.Equal(0, AudioListener.volume);
        Assert.Contains("SoundButton: Sound_On", Play("click MuteButton"));
        Assert.Equal(1, AudioListener.volume);
        // With vibration turned off here, the later death writes no Handheld.Vibrate.
        Assert.Contains("TapTicButton: TapTic_Off", Play("click ShackButton"));
        Play("click StartButton", "wait 0.1");
        Die();
        Assert.DoesNotContain("Handheld.Vibrate", output.ToString());
        Play("click ShackButton");
        Assert.Equal("TapTic_On", StartPanel.Find("TapTicButton").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void MainMenuLoadsTheSceneAgainWithTheSavedProgress()
    {
        Start();
        Play("hold 0.7");
        Die();
        Manager before = Game;
        string screen = Play("click MainMenuButton");
        // A new Manager shows the scene was reloaded. It reads the coin and best saved during the
        // run, and resets the note count to level 1's 20.
        Assert.NotSame(before, Game);
        Assert.Contains("Text: " + PlayerPrefs.GetInt("Coin"), screen);
        Assert.Contains("BestMoneyText: Best $" + PlayerPrefs.GetInt("Best"), screen);
        Assert.Contains("SoundButton: Sound_On", screen);
        Assert.Contains("RestMoneyCountText: 20", screen);
    }

    [Fact]
    public void KeyCClearsTheSavedData()
    {
        PlayerPrefs.SetInt("Level", 3);
        PlayerPrefs.SetInt("Coin", 2);
        Program.Launch();
        Play("key C");
        Assert.False(PlayerPrefs.HasKey("Level") || PlayerPrefs.HasKey("Coin"));
    }

    [Fact]
    public void TheNoAdsTipShows()
    {
        Program.Launch();
        Assert.Contains("NoAdSucceseTip: NoAdSucceseTip", Play("click ShowNoAdSucceseTip"));
    }

    [Fact]
    public void ResumeActivatesFacebookAndHidingStopsTime()
    {
        Program.Launch();
        // The writer is emptied so that only output from pause and resume is checked.
        output.GetStringBuilder().Clear();
        Play("pause");
        Assert.Empty(output.ToString());
        Play("resume");
        Assert.Contains("FB.ActivateApp", output.ToString());
        Play("hide");
        float bar = Bar;
        Play("wait 1");
        // While hidden, waiting does not move the bar; after show, it falls again.
        Assert.Equal(bar, Bar);
        Play("show", "wait 0.5");
        Assert.True(Bar < bar);
    }

    [Fact]
    public void TheBladeTimeStopsAtItsFloor()
    {
        PlayerPrefs.SetInt("Level", 70);
        Program.Launch();
        // Read right after Launch, with no wait: at level 70 the blade time stays at its 0.8 s
        // floor.
        Assert.Equal(0.8f, Game.KnifeDownTime);
        Assert.Contains("RestMoneyCountText: 90", Program.Screen());
    }

    [Fact]
    public void PraiseIsNamedFromTheFifthGrab()
    {
        Start();
        // Substring(14) drops the 14 characters of "DoubleHitTip: ". There is one praise per grab
        // from the fifth on, and after the sixth name it repeats the last one.
        string[] praise = Play("hold 1.5").Split('\n').Where(l => l.Contains("DoubleHitTip")).Select(l => l.Trim().Substring(14)).ToArray();
        Assert.Equal(Hand.GetedMoney.Count - 4, praise.Length);
        Assert.Equal(new[] { "Good", "Great", "Amazing", "Excellent", "Crazy", "Unbelievable" }, praise.Take(6));
        Assert.All(praise.Skip(6), p => Assert.Equal("Unbelievable", p));
    }

    [Fact]
    public void ALowerRunLeavesTheSavedBest()
    {
        PlayerPrefs.SetInt("Best", 99999);
        Start();
        Die();
        // A run below the saved best leaves it unchanged.
        Assert.Equal(99999, PlayerPrefs.GetInt("Best"));
    }

    [Fact]
    public void TheInterstitialWaitsThirtySecondsAndNeverComesWithNoAds()
    {
        Start();
        ClearStage();
        ClearStage();
        // After the first interstitial, its close callback is played. The next level, cleared
        // within 30 s, shows none; after 30 s more it shows again, and with NoAds set to 1 it
        // shows no more.
        Play("wait 1", "ad AdCloseCallback");
        output.GetStringBuilder().Clear();
        Play("click NextLevelButton", "wait 2");
        ClearStage();
        ClearStage();
        Play("wait 1");
        Assert.DoesNotContain("YOUR_INTERSTITIAL_SCENE_ID", output.ToString());
        Play("wait 30", "click NextLevelButton", "wait 2");
        ClearStage();
        ClearStage();
        Assert.Contains("TGSDK.ShowAd: YOUR_INTERSTITIAL_SCENE_ID", output.ToString());
        PlayerPrefs.SetInt("NoAds", 1);
        output.GetStringBuilder().Clear();
        Play("click NextLevelButton", "wait 2");
        ClearStage();
        ClearStage();
        Assert.DoesNotContain("YOUR_INTERSTITIAL_SCENE_ID", output.ToString());
    }
}
