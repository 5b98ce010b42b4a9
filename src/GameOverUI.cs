/*
 * Fills in the game-over panel and runs its rewards. Start shows this run's progress, raises the
 * stored best progress for the active scene when it is beaten, saves the elapsed time, and sets up
 * the video button and the gift timer. The gift timer keeps an absolute deadline in seconds under
 * "KeyGetGiftTime" and a ready flag under "KeyGetGiftStatus", so it survives leaving the scene,
 * and CountDown polls it once a second until the deadline passes. Coins from the gift or a video
 * are credited one at a time, as CoinsFlyEffect reports each coin.
 */
using Lean;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using DG.Tweening;

public class GameOverUI : MonoBehaviour {
    public TextMeshProUGUI gameProgressText;
    public TextMeshProUGUI bestProgressText;
    public TextMeshProUGUI gameTimeText;
    public TextMeshProUGUI gamePlayCountText;
    public TextMeshProUGUI coinCountText;

    public Transform coinTransform;
    public GameObject videoImage;

    public TextMeshProUGUI giftCountDown;
    
    public Transform videoTransform;
    public Transform countDownTransform;

    public GameObject GetCoinsEffect;

    public AudioClip sound_coins;

    // Use this for initialization
    void Start()
    {
        if (gameProgressText)
        {
            gameProgressText.text = TheGame.Instance.CurrentGameProgress.ToString("0%");
        }

        string currentSceneName = SceneManager.GetActiveScene().name;
        if (bestProgressText)
        {
            string bestProgressKey = "GameBestProgress" + currentSceneName;
            float bestProgress = GamePlayerPrefs.GetFloat(bestProgressKey);
            // Best progress only rises: with 0.4 stored and 0.6 reached, 0.6 is saved and "60%" is
            // shown.
            if (TheGame.Instance.CurrentGameProgress > bestProgress)
            {
                GamePlayerPrefs.SetFloat(bestProgressKey, TheGame.Instance.CurrentGameProgress);
                bestProgress = TheGame.Instance.CurrentGameProgress;
            }
            bestProgressText.text = bestProgress.ToString("0%");
        }

        if (gameTimeText)
        {
            // Fractional seconds are dropped for display, but the full float is saved, and the
            // level select screen resumes from that value.
            int seconds = (int) TheGame.Instance.CurrentGameTimes;
            TheGame.SetFormatTimeText(gameTimeText, seconds);
            string gameTimeKey = "CurrentGameTime" + currentSceneName;
            GamePlayerPrefs.SetFloat(gameTimeKey, TheGame.Instance.CurrentGameTimes);
        }

        if (coinCountText)
        {
            coinCountText.text = GamePlayerPrefs.GetInt("CoinCount").ToString();
        }
        
        if (gamePlayCountText)
        {
            string gamePlayCountKey = "GamePlayCount" + currentSceneName;
            int playCount = GamePlayerPrefs.GetInt(gamePlayCountKey);
            gamePlayCountText.text = playCount.ToString();
            GamePlayerPrefs.SetInt(gamePlayCountKey, playCount);
        }

        if (videoImage)
        {
            if (!CrossPlatform.Instance.HasRewardAD())
            {
                videoImage.SetActive(false);
            }
            else
            {
                videoImage.SetActive(true);
                PunchButton(videoTransform);
            }
        }
        
        if (giftCountDown)
        {
            giftCountDown.gameObject.SetActive(true);
            if (GamePlayerPrefs.GetInt("KeyGetGiftStatus") == GameData.GiftNoReady)
            {
                int countDownSeconds = GamePlayerPrefs.GetInt("KeyGetGiftTime");
                int currentSeconds = TheGame.GetCurrentTimeSeconds();
                // A stored deadline of zero means no timer has been started, so one is set
                // GiftReadyTime seconds from now.
                if (countDownSeconds == 0)
                {
                    countDownSeconds = currentSeconds + GameData.GiftReadyTime;
                    GamePlayerPrefs.SetInt("KeyGetGiftTime",countDownSeconds);
                }
                
                // The deadline may already have passed while the player was away, in which case
                // the gift is marked ready without counting down.
                if (currentSeconds >= countDownSeconds)
                {
                    GamePlayerPrefs.SetInt("KeyGetGiftStatus", GameData.GiftReady);
                    giftCountDown.text = "+30";
                    PunchButton(countDownTransform);
                }else{
                    StartCountDown();
                }
            }
            else
            {
                PunchButton(countDownTransform);
                giftCountDown.text = "+30";
            }
        }
    }

    /// <summary>
    /// Claims the gift: it starts a fresh timer, flies GiftGetCoins coins to the counter and stops
    /// the button's wobble.
    /// </summary>
    public void RestartCountDown()
    {
        GamePlayerPrefs.SetInt("KeyGetGiftStatus", GameData.GiftNoReady);
        int currentSeconds = TheGame.GetCurrentTimeSeconds();
        GamePlayerPrefs.SetInt("KeyGetGiftTime",currentSeconds + GameData.GiftReadyTime);
        giftCountDown.gameObject.SetActive(true);
        StartCountDown();
        CoinFlyAnimation(GameData.GiftGetCoins);
        KillPunchTween(countDownTransform);
    }

    private void StartCountDown(){
        // A zero delay makes the first tick update the text at once; after that it repeats every
        // second.
        InvokeRepeating("CountDown", 0, 1f);
    }
    
    private void CountDown()
    {
        int currentSeconds = TheGame.GetCurrentTimeSeconds();
        int countDownSeconds = GamePlayerPrefs.GetInt("KeyGetGiftTime");
        // For example, a deadline of 1000 and a current time of 940 leave 60 seconds, which
        // SetFormatTimeText shows.
        int deltaSeconds = countDownSeconds - currentSeconds;
        if (deltaSeconds <= 0)
        {
            // CancelInvoke without a name stops every pending Invoke on this component, which here
            // is the repeating CountDown.
            CancelInvoke();
            GamePlayerPrefs.SetInt("KeyGetGiftStatus", GameData.GiftReady);
            giftCountDown.text = "+30";
            PunchButton(countDownTransform);
        }else{
            TheGame.SetFormatTimeText(giftCountDown, deltaSeconds);
        }
    }

    public void ClickWatchVideo()
    {
        CrossPlatform.Instance.ShowRewardAD();
        // The coin reward is granted later in OnVideoWatched, when CrossPlatform raises its
        // completion event.
        KillPunchTween(videoTransform);
    }
    
    private void OnVideoWatched()
    {
        CoinFlyAnimation(GameData.VideoGetCoins);
        videoImage.SetActive(false);
    }

    private void AddCoins(int addCounts)
    {
        int currentCoin = GamePlayerPrefs.GetInt("CoinCount");
        currentCoin += addCounts;
        GamePlayerPrefs.SetInt("CoinCount", currentCoin);
        coinCountText.text = currentCoin.ToString();
    }

    void OnDisable()
    {
        // Stops the countdown; OnEnable does not restart it, only Start and RestartCountDown do.
        CancelInvoke();
        CrossPlatform.Instance.OnRewardVideoCompleteEvent.RemoveListener(OnVideoWatched);
    }
    
    void OnEnable()
    {
        CrossPlatform.Instance.OnRewardVideoCompleteEvent.AddListener(OnVideoWatched);
    }

    private void PunchButton(Transform target)
    {
        Vector3 punch = new Vector3(0,0,10);
        Sequence punchSequnce = DOTween.Sequence();
        punchSequnce.SetLoops(-1).SetEase(Ease.Linear);
        // The sequence id is the target's name, which KillPunchTween uses to stop it, so targets
        // with the same name share one id.
        punchSequnce.SetId(target.name);
        // An endless loop of a two-second, 10 degree wobble around z.
        punchSequnce.Append(target.DOPunchRotation(punch, 2.0f, 10, 1));
    }

    private void KillPunchTween(Transform target)
    {
        DOTween.Kill(target.name);
        // A zero duration snaps the rotation back to rest at once.
        target.DOLocalRotate(new Vector3(0, 0, 0), 0.0f, RotateMode.Fast);
    }

    private void CoinFlyAnimation(int coins)
    {
        if (GetCoinsEffect) {
            SoundManager.Instance.PlaySound(sound_coins);
            GetCoinsEffect.SetActive (true);
            Vector3 position = this.gameObject.transform.position;
            GetCoinsEffect.transform.position = new Vector3 (position.x,position.y,position.z - 2);
            CoinsFlyEffect effect = GetCoinsEffect.GetComponent<CoinsFlyEffect> ();
            // Removing the listener before adding it keeps exactly one subscription when the
            // effect is reused for several rewards.
            effect.OnUpdateCoinText.RemoveListener (OnUpdateCoinText);
            effect.OnUpdateCoinText.AddListener (OnUpdateCoinText);
            effect.handleAnimation (coins, coinTransform.position);
        }
    }

    private void OnUpdateCoinText(){
        // Each reported coin adds one, so a reward of N coins is saved in N steps while the
        // animation runs.
        AddCoins(1);
    }
}
