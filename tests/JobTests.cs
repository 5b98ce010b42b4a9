/*
 * Drives each job of the game from start to end, beginning from the clean state the GameTest
 * constructor builds. Each test sends text commands through Do: waits in seconds, clicks that name
 * an object path, a method and its arguments, presses, releases, taps, drags and keys. It then
 * reads the result from object positions, labels, active objects, saved preferences and the
 * printed phone lines. A later command only reaches objects that the earlier waits have let load,
 * open or finish animating.
 */
using System;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of the game, driven as the example's commands drive it.</summary>
public class JobTests : GameTest
{
    /// <summary>
    /// Tests add the hero number and a child name to this prefix, so hero 1's lock button is Heroes
    /// + "1Button/LockButton", which gives ".../Content/Hero1Button/LockButton".
    /// </summary>
    const string Heroes = "Canvas/HeroSelectDialog/ScrollView/Viewport/Content/Hero";
    /// <summary>
    /// Ends in a slash so that a level's child can be added directly, as Chapter1 +
    /// "Level1/MaskImage".
    /// </summary>
    const string Chapter1 = "Canvas/ChapterScrollView/Viewport/Content/Chapter1/";

    [Fact]
    public void Start_MakesGlobalObjectsOnceCountsTheStartAndShowsTheBanner()
    {
        // The first wait lets the main menu start before the click. The trip to level select and
        // back enters the main scene a second time, so the checks below show that this second
        // visit makes no more global objects and does not count another start.
        Do("wait 0.1", "click Canvas/MainDialog OnPlayGame", "wait 0.1", "click Canvas/LevelSelectUI OnBack", "wait 0.1");

        Assert.Equal(GameSceneName.GameMainScene, Scene);
        // Engine.Show is read line by line. Assert.Single fails if two lines begin with the same
        // object name and a space, that is, if a global object was made again on the return.
        string[] shown = Engine.Show().Split('\n');
        foreach (string name in new[] { "CrossPlatform", "SoundManager", "LeanLocalization" })
        {
            Assert.Single(shown, line => line.StartsWith(name + " "));
        }
        Assert.Equal(1, GamePlayerPrefs.GetInt(GameData.KeyCrossScreenAd));
        Assert.Contains("[phone] banner shown at the bottom", Phone);
    }

    [Fact]
    public void MainMenu_PlaysTheIntroTogglesSettingsAndSwitchesAndQuitsOnEscape()
    {
        // Waiting 1.5 s lets the intro animation settle before the positions and scales are
        // checked. The 0.3 s after OnSetting lets the setting panel scale up. Each sound and music
        // click turns its setting off from the default on.
        Do("wait 1.5", "click Canvas/MainDialog OnSetting Canvas/MainDialog", "wait 0.3",
            "click Canvas/MainDialog OnSound", "click Canvas/MainDialog OnMusic");

        // This xUnit overload rounds both values to the given number of decimals, so the title
        // must end at y 996 to one decimal place.
        Assert.Equal(996, GameObject.Find("Canvas/MainDialog/Title").transform.position.y, 1);
        Assert.Equal(1, GameObject.Find("Canvas/MainDialog/PlayButton").transform.localScale.x, 2);
        Assert.Equal(1, GameObject.Find("Canvas/MainDialog/SettingPanel").transform.localScale.x, 2);
        Assert.Equal("sound off", GameObject.Find("Canvas/MainDialog/SettingPanel/SoundButton").GetComponent<Image>().sprite.name);
        Assert.Equal("music off", GameObject.Find("Canvas/MainDialog/SettingPanel/MusicButton").GetComponent<Image>().sprite.name);
        // Read through plain PlayerPrefs with a default of 1, so a 0 shows that the sound click
        // saved its setting under this key without GamePlayerPrefs.
        Assert.Equal(0, PlayerPrefs.GetInt("SoundsOpenOrClose", 1));
        Assert.False(SoundManager.Instance.musicSource.isPlaying);

        // The second OnSetting closes the panel, which has scaled down to 0 after 0.3 s. Escape on
        // the main menu sets Application.quitRequested, which the GameTest constructor clears
        // before each test.
        Do("click Canvas/MainDialog OnSetting Canvas/MainDialog", "wait 0.3",
            "click Canvas/MainDialog OnRate", "click Canvas/MainDialog OnShare", "click Canvas/MainDialog OnRank", "key Escape");

        Assert.Equal(0, GameObject.Find("Canvas/MainDialog/SettingPanel").transform.localScale.x, 2);
        Assert.Contains("[phone] rate page", Phone);
        Assert.Contains("[phone] share: I'm playing this game", Phone);
        Assert.Contains("[phone] leaderboard YOUR_LEADERBOARD_ID_GARDEN", Phone);
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void HeroSelect_UnlocksByCoinsOrVideoAndChoosesTheHero()
    {
        // 150 coins pay for one hero but not two. The label reads 50 after the first purchase, so
        // each hero costs 100, and 50 is too few for hero 2. That click opens CoinNoEnoughDialog
        // and leaves hero 2 at GameHeroLock.
        Coins = 150;
        Do("click Canvas/MainDialog OnHeroSelect");
        Assert.True(Active(Heroes + "1Button/LockButton"));
        Assert.False(Active(Heroes + "1Button/PlayButton"));

        Do("click Canvas/HeroSelectDialog GetHeroByCoin 1", "click Canvas/HeroSelectDialog GetHeroByCoin 2");
        Assert.False(Active(Heroes + "1Button/LockButton"));
        Assert.True(Active(Heroes + "1Button/PlayButton"));
        Assert.Equal("50", Label("Canvas/HeroSelectDialog/CoinText"));
        Assert.True(Active("Canvas/HeroSelectDialog/CoinNoEnoughDialog"));
        Assert.Equal(GameData.GameHeroLock, GamePlayerPrefs.GetInt(GameData.KeyHeroData + 2));

        Do("click Canvas/HeroSelectDialog OnBuyCoin");
        Assert.True(Active("Canvas/ShopDialog"));

        // The video unlock needs no coins. Choosing hero 3 saves it as the current hero and moves
        // to level select within 0.1 s.
        Do("click Canvas/ShopDialog OnBack", "click Canvas/MainDialog OnHeroSelect", "click Canvas/HeroSelectDialog GetHeroByVideo 3",
            "click Canvas/HeroSelectDialog OnSelectHeroToPlay 3", "wait 0.1");
        Assert.Equal(GameSceneName.GameLevelSelectScene, Scene);
        Assert.Equal(3, GamePlayerPrefs.GetInt(GameData.KeyCurrentHeroNum));

        Do("click Canvas/LevelSelectUI OnBack", "wait 0.1", "click Canvas/MainDialog OnHeroSelect");
        // After the dialog reopens, the selected border follows the saved hero 3 and has left hero
        // 0.
        Assert.True(Active(Heroes + "3Button/PlayButton"));
        Assert.True(Active(Heroes + "3Button/SelectedBorder"));
        Assert.False(Active(Heroes + "0Button/SelectedBorder"));
        // The expected x is 1104 - (200 + 3 * 400) = -296: the content is moved left by 400 for
        // each hero before hero 3, plus 200, so that the chosen hero is brought into view.
        Assert.Equal(1104 - (200 + 3 * 400), GameObject.Find("Canvas/HeroSelectDialog/ScrollView/Viewport/Content").transform.position.x, 1);
    }

    [Fact]
    public void Shop_AlertsWithoutNetworkFailsPurchasesAndGivesCoinsByVideo()
    {
        // With the network off, the purchase and the restore end in the two alerts below. The
        // video reward still pays, taking the coins from 0 to 30.
        CrossPlatform.Instance.NetworkAvailable = false;
        Do("click Canvas/MainDialog OnShop", "click Canvas/ShopDialog BuyCoinByProductIdentifiers com.ixrenex.games.unity.gogogo.one",
            "click Canvas/ShopDialog RestoreIap", "click Canvas/ShopDialog GetCoinByVideo");

        Assert.Contains("[phone] alert: No network connection. [OK]", Phone);
        Assert.Contains("[phone] alert: Buy failed. [OK]", Phone);
        Assert.Contains("[phone] alert: You got 30 coins! [OK]", Phone);
        Assert.Equal(30, Coins);
        Assert.Equal("30", Label("Canvas/ShopDialog/CoinText"));
    }

    [Fact]
    public void LevelSelect_ShowsLocksAndBestUnlocksPagesAndStartsLevels()
    {
        // 100 coins are exactly one coin unlock, so after the three unlocks Coins reads 0. A best
        // progress of 0.5 for Garden shows as "50%" on the Level0 button.
        Coins = 100;
        GamePlayerPrefs.SetFloat(GameData.KeyBestProgress + GameSceneName.Garden, 0.5f);
        Do("click Canvas/MainDialog OnPlayGame", "wait 0.1");
        Assert.Equal("50%", Label(Chapter1 + "Level0/ProgessText"));
        Assert.True(Active(Chapter1 + "Level1/MaskImage"));
        Assert.False(Active(Chapter1 + "Level1/ProgessText"));

        // Levels 1 to 3 are unlocked in three ways. Only the coin unlock spends coins; the video
        // and share unlocks are free.
        Do("click Canvas/LevelSelectUI UnLockByCoin 1", "click Canvas/LevelSelectUI UnLockByVideo 2", "click Canvas/LevelSelectUI UnLockByShare 3");
        Assert.False(Active(Chapter1 + "Level1/MaskImage"));
        Assert.True(Active(Chapter1 + "Level1/ProgessText"));
        Assert.False(Active(Chapter1 + "Level2/MaskImage"));
        Assert.False(Active(Chapter1 + "Level3/MaskImage"));
        Assert.Equal(0, Coins);

        // Paging forward and waiting 1 s for the scroll turns on indicator Toggle_1 and moves the
        // scroll position to 1, to one decimal place. It also hides the next-chapter button,
        // because there is no later page.
        Do("click Canvas/ChapterScrollView NextChapterLevel", "wait 1");
        Assert.True(GameObject.Find("Canvas/ChapterScrollView/Indicator/Toggle_1").GetComponent<Toggle>().isOn);
        Assert.Equal(1, GameObject.Find("Canvas/ChapterScrollView").GetComponent<ScrollRect>().horizontalNormalizedPosition, 1);
        Assert.False(Active("Canvas/ChapterScrollView/NextChapterButton"));

        // This drag carries the view back to the first chapter, so Toggle_0 is on again.
        Do("drag Canvas/ChapterScrollView 500 1500");
        Assert.True(GameObject.Find("Canvas/ChapterScrollView/Indicator/Toggle_0").GetComponent<Toggle>().isOn);

        // Level 1 passes through the loading scene, which keeps Street under KeyLoadingSceneName.
        // Within 0.1 s Street is active and the game music clip is playing.
        Do("click Canvas/LevelSelectUI OnStartGameBySceneName 1", "wait 0.1");
        Assert.Equal(GameSceneName.Street, GamePlayerPrefs.GetString(GameData.KeyLoadingSceneName));
        Assert.Equal(GameSceneName.Street, Scene);
        Assert.Equal("game music", SoundManager.Instance.musicSource.clip.name);

        // After leaving the level, the tap at 1104, 621 on level select leads into the Garden
        // scene.
        Do("click GameLogic BackSceneSelectLayer", "wait 0.1", "tap 1104 621", "wait 0.1");
        Assert.Equal(GameSceneName.Garden, Scene);
    }

    [Fact]
    public void Level_HeroRunsWhileHeldStopsOnReleaseAndCollectsCoins()
    {
        StartLevel(1);
        Assert.Equal(0, Hero.position.x, 2);

        // x is read at release and again one second later. The two readings must be equal, so the
        // hero stops as soon as the press ends.
        Do("press 1000 600", "wait 1.5", "release");
        float x = Hero.position.x;
        Do("wait 1");

        // 1.5 s of running covers 21 to 24 units. The camera stays 6 units ahead of the hero, and
        // passing x 20 sets save point 20.
        Assert.InRange(x, 21, 24);
        Assert.Equal(x, Hero.position.x);
        Assert.Equal(x + 6, Camera.main.transform.position.x, 2);
        Assert.Equal("2", Label("Canvas/Coins"));
        Assert.Equal(20, TheGame.Instance.CurrentSavePoint);
        Assert.InRange(int.Parse(Label("Canvas/Progress").TrimEnd('%')), 35, 40);
        Assert.Equal("00:00:02", Label("Canvas/Time"));
        Assert.True(Hero.position.y < 0);
    }

    [Fact]
    public void Death_EndsTheRunOrOffersAContinueAndPausesAndRestarts()
    {
        StartLevel(1);
        // The run ends on the first obstacle, before any save point, so the game-over dialog opens
        // instead of a continue offer.
        DieOnFirstObstacle();
        Assert.True(Active("Canvas/GameOverDialog"));

        Do("click GameLogic RestartGame", "wait 0.2");
        Assert.False(Active("Canvas/GameOverDialog"));
        Coins = 60;
        // Holding for 1.97 s instead of 0.63 s carries the hero past save point 20 before it dies.
        // With 60 coins the continue dialog is therefore offered.
        Do("press 1000 600", "wait 1.97", "release", "wait 2.5");
        Assert.True(Active("Canvas/GameContinueDialog"));

        // Continuing puts the hero back at save point 20 and saves 20 for Street. 13 coins are
        // left: the 60 less the continue price, plus the coins the run picked up.
        Do("click GameLogic ContinuePlayByCoin", "wait 0.2");
        Assert.Equal(20, Hero.position.x, 1);
        Assert.Equal(13, Coins);
        Assert.Equal(20, GamePlayerPrefs.GetFloat(GameData.KeyLastSavePoint + GameSceneName.Street));

        // The press is held through the pause, yet the hero stays at 20 for 0.5 s. After
        // ResumeGame, 0.3 s of the same press moves it past 22.
        Do("click GameLogic PauseGame", "press 1000 600", "wait 0.5");
        Assert.True(Active("Canvas/GamePauseDialog"));
        Assert.Equal(20, Hero.position.x, 1);
        Do("click GameLogic ResumeGame", "wait 0.3", "release");
        Assert.False(Active("Canvas/GamePauseDialog"));
        Assert.True(Hero.position.x > 22);

        Do("click GameLogic BackSceneSelectLayer", "wait 0.1");
        Assert.Equal(GameSceneName.GameLevelSelectScene, Scene);
    }

    [Fact]
    public void Finish_EndPointCarriesTheHeroOffAndTheCompleteScreenUnlocksTheNextLevel()
    {
        StartLevel(1);
        // 5.8 s of holding reaches the end point, which lifts the hero above y 20. The complete
        // dialog only opens after the further 0.5 s below.
        Do("press 1000 600", "wait 5.8");
        Assert.True(Hero.position.y > 20);
        Assert.False(Active("Canvas/GameCompleteDialog"));

        Do("wait 0.5", "click GameLogic Rank");
        Assert.True(Active("Canvas/GameCompleteDialog"));
        // Finishing Street unlocks Park and makes level 2 current. The best time of 4 s is shown
        // and sent to the leaderboard when Rank is clicked.
        Assert.Equal(GameData.GameLevelUnLock, GamePlayerPrefs.GetInt(GameSceneName.Park));
        Assert.Equal(2, GamePlayerPrefs.GetInt(GameData.KeyCurrentLevelNum));
        Assert.Equal("00:00:04", Label("Canvas/GameCompleteDialog/BestTime"));
        Assert.Contains("[phone] leaderboard YOUR_LEADERBOARD_ID_STREET: 4", Phone);
    }

    [Fact]
    public void GameOverScreen_ShowsTheRunAndGivesCoinsByVideoAndGift()
    {
        StartLevel(1);
        DieOnFirstObstacle();

        const string screen = "Canvas/GameOverDialog/";
        // This is the first run, so best progress equals this run's 16% and the play count is 1.
        // The time label is built as "00:00:0" plus whole seconds, which only fits a run under 10
        // s.
        Assert.Equal("16%", Label(screen + "Progress"));
        Assert.Equal("16%", Label(screen + "Best"));
        Assert.Equal("00:00:0" + (int)TheGame.Instance.CurrentGameTimes, Label(screen + "Time"));
        Assert.Equal("1", Label(screen + "PlayCount"));
        Assert.Equal("1", Label(screen + "Coins"));
        // The gift timer has just started at 30 minutes, so the label reads 30:00 or a value in 29
        // minutes.
        Assert.Matches(@"^00:(30:00|29:\d\d)$", Label(screen + "GiftCountDown"));

        GamePlayerPrefs.SetInt(GameData.KeyGetGiftStatus, GameData.GiftReady);
        // Coins reach 61: the 1 from the run, plus 30 from the video, plus 30 from the gift set
        // ready above. After use the video button is hidden and the gift countdown starts again.
        Do("click GameLogic GetCoinByVideo Canvas/GameOverDialog", "wait 0.5", "click GameLogic GetCoinByFree Canvas/GameOverDialog", "wait 2.5");
        Assert.Equal(61, Coins);
        Assert.Equal("61", Label(screen + "Coins"));
        Assert.False(Active(screen + "VideoButton"));
        Assert.Matches(@"^00:(30:00|29:\d\d)$", Label(screen + "GiftCountDown"));
    }

    [Fact]
    public void LevelObjects_MoveTurnFallSpawnFireAndSound()
    {
        StartLevel(1);
        Transform objects = GameObject.Find("ObjectsManager").transform;
        // Start positions are kept so that the movements after the run can be compared with them.
        Vector3 dog = objects.Find("Dog").position, cat = objects.Find("Cat").position, bird = objects.Find("Bird").position;
        // This TouchRotate starts at z 30 and turns by 45 over 0.2 s while the press is held,
        // reaching 75. After release it turns back to 30.
        TouchRotate turned = new GameObject("Turned").AddComponent<TouchRotate>();
        turned.transform.localEulerAngles = new Vector3(0, 0, 30);
        turned.rotateAngels = new Vector3(0, 0, 45);
        turned.speedTime = 0.2f;

        Do("press 1000 600", "wait 0.4");
        Assert.Equal(45, objects.Find("Lever").localEulerAngles.z, 1);
        Assert.Equal(75, turned.transform.localEulerAngles.z, 1);
        Do("release", "wait 0.8");
        Assert.Equal(30, turned.transform.localEulerAngles.z, 1);
        // During the run the Rock leaves the objects and a water splash is spawned. The splash is
        // gone again 3 s later.
        Assert.Null(objects.Find("Rock"));
        Assert.True(Active("WaterSplash(Clone)"));
        Do("wait 3");
        Assert.False(Active("WaterSplash(Clone)"));

        Assert.NotEqual(dog, objects.Find("Dog").position);
        Assert.NotEqual(cat, objects.Find("Cat").position);
        Assert.NotEqual(bird, objects.Find("Bird").position);
        Assert.NotEqual(Quaternion.identity, objects.Find("Wheel").localRotation);
        Assert.NotEqual(Quaternion.identity, objects.Find("Coins/Coin").localRotation);
        Assert.Equal(1, objects.Find("Cannon/Stuff_cannon").GetComponent<Animator>().GetInteger("State"));
        Assert.Equal(1.5f, objects.Find("Road").GetChild(0).GetComponent<Animator>().speed);
        Assert.True(objects.Find("BirdSong").GetComponent<AudioSource>().isPlaying);
        // A 0.1 s tap followed by 0.4 s of waiting still leaves the turned object at its start
        // angle of 30.
        Do("press 1000 600", "wait 0.1", "release", "wait 0.4");
        Assert.Equal(30, turned.transform.localEulerAngles.z, 1);
    }
}
