/*
 * Checks the rules and branches the jobs rest on, one at a time. Each test starts from GameTest's
 * clean state and reaches a branch by setting saved values or TheGame and CrossPlatform fields
 * directly, or by raising CrossPlatform's events itself. It then reads the outcome from
 * preferences, labels, active objects and the printed phone lines. Each Theory runs once for every
 * InlineData row, with that row's input and expected results.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// The same product id is used to buy and to restore, so both paths are checked against one
    /// item.
    /// </summary>
    const string DoubleCoin = "com.ixrenex.games.unity.gogogo.doublecoin";

    [Fact]
    public void GamePlayerPrefs_ReadsBackEncryptedValuesAndMissingOnesAsEmpty()
    {
        GamePlayerPrefs.SetInt("Answer", 42);
        GamePlayerPrefs.SetFloat("Half", 0.5f);
        GamePlayerPrefs.SetString("Greeting", "hello");
        GamePlayerPrefs.SetString("Nothing", "");

        // Values read back as they were set, and a missing key reads as 0, 0 or "". Plain
        // PlayerPrefs finds nothing under "Greeting", and the saved file holds neither the key nor
        // the value, so GamePlayerPrefs stores both in encoded form.
        Assert.Equal(42, GamePlayerPrefs.GetInt("Answer"));
        Assert.Equal(0.5f, GamePlayerPrefs.GetFloat("Half"));
        Assert.Equal("hello", GamePlayerPrefs.GetString("Greeting"));
        Assert.Equal("", GamePlayerPrefs.GetString("Nothing"));
        Assert.Equal(0, GamePlayerPrefs.GetInt("Missing"));
        Assert.Equal(0, GamePlayerPrefs.GetFloat("Missing"));
        Assert.Equal("", GamePlayerPrefs.GetString("Missing"));
        Assert.Equal("", PlayerPrefs.GetString("Greeting"));
        string saved = File.ReadAllText("PlayerPrefs.txt");
        Assert.DoesNotContain("Greeting", saved);
        Assert.DoesNotContain("hello", saved);
    }

    [Fact]
    public void GameHandle_EndsTheRunAtTheLastContinuedSavePointAndCountsOneHit()
    {
        // A saved save point of 20 starts the hero at 20. The second GameHandle still counts only
        // one play. Since the run ends at its last continued save point, no continue is offered
        // and the game-over dialog opens after 2.2 s.
        GamePlayerPrefs.SetFloat(GameData.KeyLastSavePoint + GameSceneName.Street, 20);
        StartLevel(1);
        Assert.Equal(20, Hero.position.x, 1);

        Do("click GameLogic GameHandle", "click GameLogic GameHandle", "wait 2.2");
        Assert.True(Active("Canvas/GameOverDialog"));
        Assert.False(Active("Canvas/GameContinueDialog"));
        Assert.Equal(1, GamePlayerPrefs.GetInt(GameData.KeyPlayCount + GameSceneName.Street));
    }

    [Fact]
    public void GameHandle_PastTheSavePointWithoutCoinsOrVideoEndsTheRun()
    {
        StartLevel(1);
        // The save point is set directly as if it had been passed. With no reward video and 49
        // coins, one short of a continue, the run goes straight to game over.
        TheGame.Instance.CurrentSavePoint = 20;
        CrossPlatform.Instance.RewardVideoReady = false;
        Coins = 49;

        Do("click GameLogic GameHandle", "wait 2.2");
        Assert.True(Active("Canvas/GameOverDialog"));
    }

    [Fact]
    public void ContinuePlayByCoin_WithTooFewCoinsDoesNothing()
    {
        StartLevel(1);
        TheGame.Instance.CurrentSavePoint = 20;
        Coins = 49;

        // Here the video stays ready, so the continue dialog opens. Clicking the coin continue
        // with 49 coins changes nothing: the dialog stays, the coins stay at 49, and no save point
        // is saved.
        Do("click GameLogic GameHandle", "wait 2.2", "click GameLogic ContinuePlayByCoin", "wait 0.2");
        Assert.True(Active("Canvas/GameContinueDialog"));
        Assert.Equal(49, Coins);
        Assert.Equal(0, GamePlayerPrefs.GetFloat(GameData.KeyLastSavePoint + GameSceneName.Street));
    }

    [Theory]
    [InlineData(0, false, false, false)]
    [InlineData(3, false, true, false)]
    [InlineData(4, false, false, true)]
    [InlineData(8, true, false, false)]
    [InlineData(12, false, true, false)]
    public void GameOver_ShowsAnAdEveryThirdTimeAndTheRatePromptOnOtherFourths(int count, bool rated, bool ad, bool prompt)
    {
        // The counter is read before it goes up by one. Rows 3 and 12 show the ad, row 4 shows the
        // rate prompt for an unrated game, and row 8 shows neither once rated. Row 12, a multiple
        // of both 3 and 4, gets only the ad, and row 0 gets nothing.
        StartLevel(1);
        GamePlayerPrefs.SetInt(GameData.KeyShowOverScreenAd, count);
        GamePlayerPrefs.SetInt(GameData.KeyHasRateApp, rated ? 1 : 0);

        Do("click GameLogic ShowGameOverDialog");
        Assert.Equal(ad, Phone.Contains("[phone] full-screen ad"));
        Assert.Equal(prompt, Active("Canvas/GameRateDialog"));
        Assert.Equal(count + 1, GamePlayerPrefs.GetInt(GameData.KeyShowOverScreenAd));
    }

    [Theory]
    [InlineData(2, false, 3)]
    [InlineData(3, true, 0)]
    public void Pause_ShowsAnAdOnTheFourthPause(int count, bool ad, int next)
    {
        // Counter 2 shows no ad and becomes 3. Counter 3 shows the ad and resets to 0, so every
        // fourth pause shows one.
        StartLevel(1);
        GamePlayerPrefs.SetInt(GameData.KeyShowPauseScreenAd, count);

        Do("click GameLogic PauseGame");
        Assert.Equal(ad, Phone.Contains("[phone] full-screen ad"));
        Assert.Equal(next, GamePlayerPrefs.GetInt(GameData.KeyShowPauseScreenAd));
    }

    [Theory]
    [InlineData(2, true, 3)]
    [InlineData(3, false, 4)]
    [InlineData(4, true, 5)]
    [InlineData(10, true, 1)]
    public void Start_ShowsTheCrossPromotionAdAtTwoAndFromFour(int count, bool ad, int next)
    {
        GamePlayerPrefs.SetInt(GameData.KeyCrossScreenAd, count);
        // Clearing IsNewStartGame makes the return to the main menu count as a start. Rows: 2
        // shows the ad and becomes 3, 3 shows none and becomes 4, 4 shows it and becomes 5, and 10
        // shows it and wraps to 1.
        TheGame.Instance.IsNewStartGame = false;

        Do("click Canvas/MainDialog OnPlayGame", "wait 0.1", "click Canvas/LevelSelectUI OnBack", "wait 0.1");
        Assert.Equal(ad, Phone.Contains("[phone] cross-promotion ad"));
        Assert.Equal(next, GamePlayerPrefs.GetInt(GameData.KeyCrossScreenAd));
    }

    [Theory]
    [InlineData("com.ixrenex.games.unity.gogogo.one", 350, 200)]
    [InlineData("com.ixrenex.games.unity.gogogo.two", 800, 500)]
    [InlineData("com.ixrenex.games.unity.gogogo.four", 1700, 1100)]
    public void Shop_FirstBuyOfAPackGivesItsBonusThenItsAmount(string item, int first, int then)
    {
        Do("click Canvas/MainDialog OnShop");

        // A paid purchase: only a test raises it; the store stand-in sells nothing.
        CrossPlatform.Instance.OnBuyItemFinishedEvent.Invoke(item + ":1");
        // The first purchase of a pack pays its bonus and a repeat pays its usual amount. For the
        // first row that is 350, then 350 + 200 = 550, which the shop label also shows.
        Assert.Equal(first, Coins);
        CrossPlatform.Instance.OnBuyItemFinishedEvent.Invoke(item + ":1");
        Assert.Equal(first + then, Coins);
        Assert.Equal(first + then + "", Label("Canvas/ShopDialog/CoinText"));
    }

    [Fact]
    public void Shop_DoubleCoinItemAlsoRemovesAdsAndIsRestored()
    {
        Do("click Canvas/MainDialog OnShop");

        CrossPlatform.Instance.OnBuyItemFinishedEvent.Invoke(DoubleCoin + ":1");
        // The purchase hides the banner and alerts. The banner and screen ad calls after it print
        // nothing, so the output still ends with the alert's "[OK]".
        Assert.Equal(1, GamePlayerPrefs.GetInt(GameData.HasBuyDoubleCoins));
        Assert.EndsWith("[phone] banner hidden\n[phone] alert: Bought! Double coins and no ads. [OK]\n", Phone.Replace("\r", ""));
        TheGame.Instance.ShowBannerAd(true);
        TheGame.Instance.ShowScreenAd();
        Assert.EndsWith("[OK]\n", Phone.Replace("\r", ""));

        // Clearing every preference first shows that the restore alone sets both double coins and
        // removed ads.
        PlayerPrefs.DeleteAll();
        CrossPlatform.Instance.OnIAPRestoreFinishedEvent.Invoke(DoubleCoin);
        Assert.Equal(1, GamePlayerPrefs.GetInt(GameData.HasBuyDoubleCoins));
        Assert.Equal(1, GamePlayerPrefs.GetInt(GameData.HasBuyRemoveAds));
    }

    [Fact]
    public void Shop_ShowsThePricesOfTheListedItems()
    {
        Do("click Canvas/MainDialog OnShop");

        // Items are split on '^' and fields on '&'. The two four-field items set their prices from
        // the last field, and the two-field "broken&item" is left out, so two items are listed.
        CrossPlatform.Instance.OnGetAllPurchasableItemsFinishedEvent.Invoke(
            DoubleCoin + "&Double&Double coins&$2.99^com.ixrenex.games.unity.gogogo.one&200&200 coins&$0.99^broken&item");
        Assert.Equal("$2.99", Label("Canvas/ShopDialog/PriceDoubleCoin"));
        Assert.Equal("$0.99", Label("Canvas/ShopDialog/Price200Coin"));
        Assert.Equal(2, TheGame.Instance.PurchaseItems.Count);
    }

    [Fact]
    public void Coins_DoubleCoinsBoughtGiveTwoPerCoin()
    {
        GamePlayerPrefs.SetInt(GameData.HasBuyDoubleCoins, 1);
        StartLevel(1);

        // The short run picks up one coin, which counts as 2 once double coins have been bought.
        Do("press 1000 600", "wait 0.4", "release", "wait 0.5");
        Assert.Equal(2, Coins);
        Assert.Equal("2", Label("Canvas/Coins"));
    }

    [Fact]
    public void UnLockByCoin_WithTooFewCoinsOpensTheDialogAndSpendsNothing()
    {
        // 99 is one below the 100 a coin unlock costs. The click opens the not-enough dialog,
        // leaves the level masked and spends nothing; OnClose hides the dialog again.
        Coins = 99;
        Do("click Canvas/MainDialog OnPlayGame", "wait 0.1", "click Canvas/LevelSelectUI UnLockByCoin 1");

        Assert.True(Active("Canvas/LevelSelectUI/CoinNoEnoughDialog"));
        Assert.True(Active("Canvas/ChapterScrollView/Viewport/Content/Chapter1/Level1/MaskImage"));
        Assert.Equal(99, Coins);
        Do("click Canvas/LevelSelectUI OnClose");
        Assert.False(Active("Canvas/LevelSelectUI/CoinNoEnoughDialog"));
    }

    [Fact]
    public void Gift_CountsDownThenGivesThirtyAndStartsAgain()
    {
        StartLevel(1);
        // With the gift time 100 s ahead, the free gift gives nothing, and about a second later
        // the countdown reads 01:40 or 01:3x.
        GamePlayerPrefs.SetInt(GameData.KeyGetGiftTime, TheGame.GetCurrentTimeSeconds() + 100);
        Do("click GameLogic GameHandle", "wait 2.2", "click GameLogic GetCoinByFree Canvas/GameOverDialog", "wait 1");
        Assert.Matches(@"^00:01:(40|3\d)$", Label("Canvas/GameOverDialog/GiftCountDown"));
        Assert.Equal(0, Coins);

        // Moving the gift time to now makes the label read "+30" within a second. Claiming it
        // gives 30 coins, sets the status to GiftNoReady and restarts the 30-minute countdown.
        GamePlayerPrefs.SetInt(GameData.KeyGetGiftTime, TheGame.GetCurrentTimeSeconds());
        Do("wait 1");
        Assert.Equal("+30", Label("Canvas/GameOverDialog/GiftCountDown"));

        Do("click GameLogic GetCoinByFree Canvas/GameOverDialog", "wait 2.5");
        Assert.Equal(30, Coins);
        Assert.Equal(GameData.GiftNoReady, GamePlayerPrefs.GetInt(GameData.KeyGetGiftStatus));
        Assert.Matches(@"^00:(30:00|29:\d\d)$", Label("Canvas/GameOverDialog/GiftCountDown"));
    }

    [Theory]
    [InlineData(0, 7, true)]
    [InlineData(9, 7, true)]
    [InlineData(5, 5, false)]
    public void Complete_KeepsTheBestTimeOnlyWhenBetterAndPostsIt(int best, int shown, bool posted)
    {
        // The saved run time of 7.1 s shows as 7. With no best (0) or a worse best (9), 7 is saved
        // and posted; against a best of 5, the 5 is kept and nothing is posted.
        GamePlayerPrefs.SetFloat(GameData.KeyCurrentGameTime + GameSceneName.Street, 7.1f);
        GamePlayerPrefs.SetInt(GameData.KeyBestCompleteTime + GameSceneName.Street, best);
        StartLevel(1);
        // The status is set by hand because the complete dialog only opens for a finished run.
        TheGame.Instance.CurrentStatus = TheGame.GameStatus.GameFinished;

        Do("click GameLogic ShowGameCompleteDialog", "click GameLogic Rank");
        Assert.Equal("00:00:0" + shown, Label("Canvas/GameCompleteDialog/BestTime"));
        Assert.Equal(shown, GamePlayerPrefs.GetInt(GameData.KeyBestCompleteTime + GameSceneName.Street));
        Assert.Equal(posted, Phone.Contains("[phone] leaderboard YOUR_LEADERBOARD_ID_STREET: 7"));
    }

    [Fact]
    public void Complete_OpensOnlyOnceForAFinishedRunAndNotAfterTheLastLevel()
    {
        // Level 7 is the last one. The dialog stays shut while the game is playing. Once the run
        // is finished it opens, and the current level stays 7 because there is no next level.
        // After it is hidden, a further call does not reopen it.
        StartLevel(7);
        Do("click GameLogic ShowGameCompleteDialog");
        Assert.False(Active("Canvas/GameCompleteDialog"));

        TheGame.Instance.CurrentStatus = TheGame.GameStatus.GameFinished;
        Do("click GameLogic ShowGameCompleteDialog");
        Assert.True(Active("Canvas/GameCompleteDialog"));
        Assert.Equal(7, GamePlayerPrefs.GetInt(GameData.KeyCurrentLevelNum));

        GameObject.Find("Canvas/GameCompleteDialog").SetActive(false);
        Do("click GameLogic ShowGameCompleteDialog");
        Assert.False(Active("Canvas/GameCompleteDialog"));
    }

    [Fact]
    public void Guide_FirstGardenRunStartsBehindAndCompletesAtZero()
    {
        StartLevel(0);
        // The first Garden run starts 48 units behind 0, with the guide text showing and the coins
        // hidden.
        Assert.Equal(-48, Hero.position.x, 1);
        Assert.Equal("Touch To Move!", Label("Canvas/GuideText"));
        Assert.False(Active("ObjectsManager/Coins"));

        // After 3 s of holding, the guide asks for a release but is not yet complete, and the
        // progress label stays empty. 0.3 s later the guide is complete with the hero between 0
        // and 0.4. After another second the guide text is gone and normal play moves the hero past
        // 0.5.
        Do("press 1000 600", "wait 3");
        Assert.Equal("Release To Stop!", Label("Canvas/GuideText"));
        Assert.Equal(GameData.GuideNoComplete, GamePlayerPrefs.GetInt(GameData.KeyGameGuide));
        Assert.Equal("", Label("Canvas/Progress"));

        Do("wait 0.3");
        Assert.Equal("Let's Go!", Label("Canvas/GuideText"));
        Assert.Equal(GameData.GuideComplete, GamePlayerPrefs.GetInt(GameData.KeyGameGuide));
        Assert.InRange(Hero.position.x, 0, 0.4f);
        Do("wait 1");
        Assert.False(Active("Canvas/GuideText"));
        Assert.Equal(TheGame.GameStatus.GamePlaying, TheGame.Instance.CurrentStatus);
        Assert.True(Hero.position.x > 0.5f);
    }

    [Fact]
    public void Guide_LaterGardenRunStartsAtTheSavePoint()
    {
        // Once the guide is complete, the saved save point decides the start: the run begins at
        // 20, already playing, with an empty guide text.
        GamePlayerPrefs.SetInt(GameData.KeyGameGuide, GameData.GuideComplete);
        GamePlayerPrefs.SetFloat(GameData.KeyLastSavePoint + GameSceneName.Garden, 20);
        StartLevel(0);

        Assert.Equal(20, Hero.position.x, 1);
        Assert.Equal(TheGame.GameStatus.GamePlaying, TheGame.Instance.CurrentStatus);
        Assert.Equal("", Label("Canvas/GuideText"));
    }

    [Fact]
    public void SetFormatTimeText_ShowsHoursMinutesAndSeconds()
    {
        Text text = new GameObject("Text").AddComponent<Text>();
        TMPro.TextMeshProUGUI textMesh = new GameObject("TextMesh").AddComponent<TMPro.TextMeshProUGUI>();

        // 3725 = 3600 + 2 × 60 + 5 gives 01:02:05, and 7199 = 3600 + 59 × 60 + 59 gives 01:59:59.
        // The same formatting applies to both Text and TextMeshProUGUI.
        TheGame.SetFormatTimeText(text, 3725);
        TheGame.SetFormatTimeText(textMesh, 7199);
        Assert.Equal("01:02:05", text.text);
        Assert.Equal("01:59:59", textMesh.text);
    }
}
