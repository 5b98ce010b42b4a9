/*
 * Drives the level-complete screen. Start saves completion progress and unlocks the next level,
 * then records and shows the finish time, best time, play count and coin total, and sets up the
 * reward-video button and the gift countdown. Gift state lives in two saved keys, a status flag
 * and an absolute ready time in seconds; Start, CountDown and RestartCountDown all read and write
 * them. Coins are granted through CoinFlyAnimation, whose effect calls back OnUpdateCoinText, and
 * each of those calls adds one coin through AddCoins. OnEnable and OnDisable keep OnVideoWatched
 * subscribed to the reward-video event only while the screen is active.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class GameCompleteUI : MonoBehaviour {

    public TextMeshProUGUI gameTimeText;
    public TextMeshProUGUI gameBestTimeText;
    public TextMeshProUGUI gamePlayCountText;
    public TextMeshProUGUI coinCountText;

    public Transform coinTransform;
    public GameObject videoImage;
    public TextMeshProUGUI giftCountDown;

    public GameObject GetCoinsEffect;

    public AudioClip sound_coins;

	// Use this for initialization
	void Start () {
        // Levels are numbered from 0, so only a current level of 6 or lower unlocks a following
        // one; finishing level 7 saves no next level.
        if (TheGame.Instance.CurrentLevelNum + 1 < 8)
        {
            //完成了当前关卡，即将打开下一关
            string levelSceneName = TheGame.Instance.GetLevelNameByNum(TheGame.Instance.CurrentLevelNum + 1);
            GamePlayerPrefs.SetInt(levelSceneName, GameData.GameLevelUnLock);
            GamePlayerPrefs.SetInt("GameCurrentLevelNum", TheGame.Instance.CurrentLevelNum + 1);
        }

        string sceneName = SceneManager.GetActiveScene().name;
        string bestProgressKey = "GameBestProgress" + sceneName;
        // A best progress of 1 marks the scene as fully complete, and the save point is reset so a
        // replay starts from the beginning.
        GamePlayerPrefs.SetFloat(bestProgressKey, 1);
        string lastSaveKey = "LastSavePoint" + sceneName;
        GamePlayerPrefs.SetFloat(lastSaveKey, 0);

        if (gameTimeText)
        {
            //完成当前关卡所花费的时间
            int gameTimeForLevel = (int)TheGame.Instance.CurrentGameTimes;
            TheGame.SetFormatTimeText(gameTimeText, gameTimeForLevel);

            //完成当前关卡所未重新开始时的时间缓存重置
            string currentGameTimeKey = "CurrentGameTime" + sceneName;
            GamePlayerPrefs.SetFloat(currentGameTimeKey, 0);
        }

        if (gameBestTimeText)
        {
            //完成当前关卡所花费的时间
            string bestTimeKey = "GameBestCompleteTime" + sceneName;
            int gameBestTimeForLevel = GamePlayerPrefs.GetInt(bestTimeKey);
            // A stored 0 means no record yet. Example: stored 95 and this run 80.7, so 80 is
            // saved, shown and posted; a run of 95.4 is not below 95 and leaves the record
            // untouched.
            if(gameBestTimeForLevel == 0 || TheGame.Instance.CurrentGameTimes < gameBestTimeForLevel)
            {
                GamePlayerPrefs.SetInt(bestTimeKey, (int)TheGame.Instance.CurrentGameTimes);
                gameBestTimeForLevel = (int)TheGame.Instance.CurrentGameTimes;

                //提交最佳时间到排行榜
                TheGame.Instance.PostScore(gameBestTimeForLevel);
            }

            TheGame.SetFormatTimeText(gameBestTimeText, gameBestTimeForLevel);
        }

        if (coinCountText)
        {
            coinCountText.text = GamePlayerPrefs.GetInt("CoinCount").ToString();
        }

        if (gamePlayCountText)
        {
            //当前关卡的游戏次数
            string gamePlayCountKey = "GamePlayCount" + sceneName;
            // The count is shown first and then reset, so the next completion counts only the
            // plays made after this one.
            int gameplayCount = GamePlayerPrefs.GetInt(gamePlayCountKey);

            gamePlayCountText.text = gameplayCount.ToString();

            //重置游戏次数
            GamePlayerPrefs.SetInt(gamePlayCountKey, 0);
        }

        if (videoImage)
        {
            PunchButton(videoImage.transform);

            // The button is hidden when no rewarded ad is available.
            if (!CrossPlatform.Instance.HasRewardAD())
            {
                videoImage.SetActive(false);
            }
            else
            {
                videoImage.SetActive(true);
                PunchButton(videoImage.transform);
            }
        }

        if (giftCountDown)
        {
            giftCountDown.gameObject.SetActive(true);
            if (GamePlayerPrefs.GetInt("KeyGetGiftStatus") == GameData.GiftNoReady)
            {
                // This key holds the moment in seconds when the gift becomes ready, not a
                // remaining duration; 0 means no deadline has been set yet, so one is started from
                // now.
                int restTime = GamePlayerPrefs.GetInt("KeyGetGiftTime");
                int currentTime = TheGame.GetCurrentTimeSeconds();
                if (restTime == 0)
                {
                    restTime = currentTime + GameData.GiftReadyTime;
                    GamePlayerPrefs.SetInt("KeyGetGiftTime", restTime);
                }
                if (currentTime >= restTime)
                {
                    GamePlayerPrefs.SetInt("KeyGetGiftStatus", GameData.GiftReady);
                    giftCountDown.text = "+30";
                }
                else
                {
                    StartCountDown();
                }
            }
            else
            {
                giftCountDown.text = "+30";
            }
        }
    }

    /// <summary>
    /// Restarts the gift timer after a claim: it marks the gift not ready, sets a new deadline
    /// GiftReadyTime seconds from now, starts the per-second countdown and flies GiftGetCoins coins
    /// into the total.
    /// </summary>
    public void RestartCountDown()
    {
        GamePlayerPrefs.SetInt("KeyGetGiftStatus", GameData.GiftNoReady);
        int currentTime = TheGame.GetCurrentTimeSeconds();
        GamePlayerPrefs.SetInt("KeyGetGiftTime", currentTime + GameData.GiftReadyTime);
        giftCountDown.gameObject.SetActive(true);
        StartCountDown();
        CoinFlyAnimation(GameData.GiftGetCoins);
    }

    void StartCountDown()
    {
        // Calls CountDown by name once immediately and then every second until CancelInvoke stops
        // it.
        InvokeRepeating("CountDown", 0.0f, 1.0f);
    }
    
    void CountDown()
    {
        int currentTime = TheGame.GetCurrentTimeSeconds();
        int restTime = GamePlayerPrefs.GetInt("KeyGetGiftTime");
        // Example: ready at 1000 and now 940, so 60 seconds are shown; at 1000 or later the loop
        // stops and the gift is marked ready.
        int secs = restTime - currentTime;
        if (secs <= 0)
        {
            // CancelInvoke without arguments stops every pending Invoke on this component, and
            // here the countdown is the only one.
            CancelInvoke();
            GamePlayerPrefs.SetInt("KeyGetGiftStatus", GameData.GiftReady);
            giftCountDown.text = "+30";
            return;
        }
        TheGame.SetFormatTimeText(giftCountDown, secs);
    }

    public void ClickWatchVideo()
    {
        CrossPlatform.Instance.ShowRewardAD();
    }

    /// <summary>
    /// Runs when the reward video completes while this screen is enabled; the video button is then
    /// hidden so it cannot be pressed again on this screen.
    /// </summary>
    private void OnVideoWatched()
    {
        CoinFlyAnimation(GameData.VideoGetCoins);
        videoImage.SetActive(false);
    }

    /// <summary>
    /// Read-modify-write of the saved coin total that also refreshes the label; it assumes
    /// coinCountText is assigned.
    /// </summary>
    private void AddCoins(int addCounts)
    {
        int oldCount = GamePlayerPrefs.GetInt("CoinCount");
        int newCount = oldCount + addCounts;
        GamePlayerPrefs.SetInt("CoinCount", newCount);
        coinCountText.text = newCount.ToString();
    }


    void OnDisable()
    {
        // Stops the countdown and unsubscribes, so no reward or timer callback reaches this screen
        // while it is inactive.
        CancelInvoke();
        CrossPlatform.Instance.OnRewardVideoCompleteEvent.RemoveListener(OnVideoWatched);
    }

    void OnEnable()
    {
        CrossPlatform.Instance.OnRewardVideoCompleteEvent.AddListener(OnVideoWatched);
    }

    private void PunchButton(Transform target)
    {
        // The punch repeats forever and uses the target's name as its tween id, which is how
        // KillPunchTween finds and stops it; each punch swings up to 10 degrees around z over 2
        // seconds with 10 vibrations.
        Vector3 targetRotationAngle = new Vector3(0, 0, 10);
        Sequence seq = DOTween.Sequence().SetLoops(-1).SetEase(Ease.Linear).SetId(target.name);
        seq.Append(target.DOPunchRotation(targetRotationAngle, 2, 10, 1));
    }

    /// <summary>
    /// Stops the looping punch by its name id and snaps the rotation back to zero.
    /// </summary>
    private void KillPunchTween(Transform target)
    {
        DOTween.Kill(target.name);
        target.DOLocalRotate(new Vector3(0, 0, 0), 0);
    }

    private void CoinFlyAnimation(int coins)
    {
        if (GetCoinsEffect)
        {
            SoundManager.Instance.PlaySound(sound_coins);

            GetCoinsEffect.SetActive(true);
            Vector3 parentPos = this.gameObject.transform.position;
            // The effect is placed at this screen's position, shifted 2 units lower on z.
            GetCoinsEffect.transform.position = new Vector3(parentPos.x, parentPos.y, parentPos.z - 2);
            CoinsFlyEffect cFlyEffect = GetCoinsEffect.GetComponent<CoinsFlyEffect>();
            // Removing the listener before adding it keeps exactly one subscription, even when
            // coins are granted several times through the same effect.
            cFlyEffect.OnUpdateCoinText.RemoveListener(OnUpdateCoinText);
            cFlyEffect.OnUpdateCoinText.AddListener(OnUpdateCoinText);
            // The effect receives the coin count and the coin icon's position as its destination;
            // the total credited depends on how many times it raises OnUpdateCoinText.
            cFlyEffect.handleAnimation(coins, coinTransform.position);
        }
    }

    private void OnUpdateCoinText()
    {
        AddCoins(1);
    }
}
