/*
 * Runs the hero selection dialog: heroes are found by their indexed button path and shown as
 * locked or unlocked from saved per-hero keys, while the saved current hero is outlined and
 * scrolled to the center. Heroes can be unlocked with coins, which are checked first and then
 * deducted. They can also be unlocked by watching a rewarded video, in which case the requested
 * hero number is held until the video-complete event arrives. Picking an unlocked hero saves it as
 * current and loads the level select scene.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class GameHeroSelectUI : MonoBehaviour {

    public GameObject GameMainDialog;
    public GameObject CoinNoEnoughDialog;
    public GameObject ShopDialog;

    public TextMeshProUGUI CoinText;

    private int mWaitUnlockNum = 0;

    /// <summary>
    /// Indexed by hero number; an entry stays null when its hero's button is not found in the
    /// scene.
    /// </summary>
    private GameObject[] HeroItems = new GameObject[GameData.HeroCount];
    private ScrollRect mScrollRect;

    // Use this for initialization
    void Start ()
    {
        UpdateCoinText();
        UpdataHeros();
    }

    void UpdataHeros()
    {
        for (int heroNumber = 0; heroNumber < GameData.HeroCount; heroNumber++)
        {
            HeroItems[heroNumber] = GameObject.Find(string.Format("Canvas/HeroSelectDialog/ScrollView/Viewport/Content/Hero{0}Button", heroNumber));
            if (HeroItems[heroNumber])
            {
                // Hero 0 skips the lock check and keeps its scene state, while every found hero
                // gets its selection border updated.
                if (heroNumber > 0)
                {
                    UpdateHero(heroNumber);
                }
                UpdateSelectedBorder(heroNumber);
            }
        }
    }

    private void ScrollHeroView()
    {
        int currentHeroNum = GamePlayerPrefs.GetInt("GameCurrentHeroNum");

        mScrollRect = GameObject.Find("Canvas/HeroSelectDialog/ScrollView").transform.GetComponent<ScrollRect>();
        var gridLayout = mScrollRect.content;

        // Centers the current hero in a 2208-wide reference layout whose midpoint is 1104.
        // Example: a content width of 3000 and 6 heroes give 500 per cell; hero 2's center is at
        // 1250, so offsetX is -146, which is halved to -73 on a 1104-pixel-wide screen.
        float cellWidthAndSpace = gridLayout.rect.width / GameData.HeroCount;
        float offsetX = 1104f - (cellWidthAndSpace / 2 + currentHeroNum * cellWidthAndSpace);

        float scaleFactor = Screen.width / 2208f;
        gridLayout.position = new Vector3(offsetX * scaleFactor, gridLayout.position.y, 0);
    }

    public void OnBack()
    {
        SoundManager.Instance.PlayClickSound();

        GameMainDialog.SetActive(true);
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 看视频直接解锁英雄
    /// </summary>
    /// <param name="heroNumber"></param>
    public void GetHeroByVideo(int heroNumber)
    {
        SoundManager.Instance.PlayClickSound();

        if(CrossPlatform.Instance.HasRewardAD())
        {
            // The hero number is remembered because the unlock happens later, in OnVideoWatched.
            mWaitUnlockNum = heroNumber;
            CrossPlatform.Instance.ShowRewardAD();
        }
        else
        {
            TheGame.Instance.ShowAlertDialog("NoVideo", "OK");
        }
    }

    private void OnVideoWatched()
    {
        UnLockHero(mWaitUnlockNum);
    }

    /// <summary>
    /// OnEnable runs before Start, so the scroll position is set even before the hero buttons are
    /// first updated.
    /// </summary>
    private void OnEnable()
    {
        ScrollHeroView();
        CrossPlatform.Instance.OnRewardVideoCompleteEvent.AddListener(OnVideoWatched);
    }

    private void OnDisable()
    {
        CrossPlatform.Instance.OnRewardVideoCompleteEvent.RemoveListener(OnVideoWatched);
    }

    /// <summary>
    /// 用100个金币去解锁英雄
    /// </summary>
    /// <param name="heroNumber"></param>
    public void GetHeroByCoin(int heroNumber)
    {
        SoundManager.Instance.PlayClickSound();

        // The hero is unlocked first and the cost is deducted afterwards; with too few coins, only
        // the not-enough dialog opens.
        if (GamePlayerPrefs.GetInt("CoinCount") >= GameData.UnLockHeroCoins)
        {
            UnLockHero(heroNumber);
            UpdateCoinCount(); 
        }
        else
        {
            CoinNoEnoughDialog.SetActive(true);
        }
    }

    private void UpdateCoinCount()
    {
        int oldCount = GamePlayerPrefs.GetInt("CoinCount");
        // Example: 250 coins minus an unlock cost of 100 saves 150.
        int newCount = oldCount - GameData.UnLockHeroCoins;
        GamePlayerPrefs.SetInt("CoinCount", newCount);

        UpdateCoinText();
    }

    private void UpdateCoinText()
    {
        if (CoinText)
        {
            CoinText.text = GamePlayerPrefs.GetInt("CoinCount").ToString();
        }
    }

    /// <summary>
    /// 解锁英雄人物并保存到本地操作
    /// </summary>
    /// <param name="heroNumber"></param>
    private void UnLockHero(int heroNumber)
    {
        string heroKey = "GameHeroData" + heroNumber;
        GamePlayerPrefs.SetInt(heroKey, (int)EHeroStatus.UNLOCK);

        UpdateHero(heroNumber);
    }

    /// <summary>
    /// 选择人物是否解锁
    /// </summary>
    /// <param name="heroNumber"></param>
    private void UpdateHero(int heroNumber)
    {
        string heroKey = "GameHeroData" + heroNumber;
        int hadUnLock = GamePlayerPrefs.GetInt(heroKey);
        // Both child buttons must still exist for any change to happen; once a hero is unlocked
        // its lock button is destroyed, so later calls for that hero change nothing.
        Transform playButton = HeroItems[heroNumber].transform.Find("PlayButton");
        Transform lockButton = HeroItems[heroNumber].transform.Find("LockButton");
        if (playButton && lockButton)
        {
            if (hadUnLock == (int)EHeroStatus.UNLOCK)
            {
                //已解锁
                Image image = HeroItems[heroNumber].GetComponent<Image>();
                // An unlocked hero's card gets a plain white tint, which shows its image
                // unaltered.
                image.color = new Color(1.0f, 1.0f, 1.0f, 1f);
                playButton.gameObject.SetActive(true);
                Destroy(lockButton.gameObject);
            }
            else
            {
                playButton.gameObject.SetActive(false);
                lockButton.gameObject.SetActive(true);
            }
        }
    }

    //选中的英雄的标记框
    private void UpdateSelectedBorder(int heroNumber)
    {
        Transform selectTransform = HeroItems[heroNumber].transform.Find("SelectedBorder");
        if (selectTransform)
        {
            if (GamePlayerPrefs.GetInt("GameCurrentHeroNum") == heroNumber)
            {
                selectTransform.gameObject.SetActive(true);
            }
            else
            {
                selectTransform.gameObject.SetActive(false);
            }
        }

    }

    //选择一个特定的人物开始游戏
    public void OnSelectHeroToPlay(int heroNumber)
    {
        SoundManager.Instance.PlayClickSound();

        // The chosen hero is saved before the scene load so the next scene can read it.
        GamePlayerPrefs.SetInt("GameCurrentHeroNum", heroNumber);
        TheGame.Instance.LoadSceneAsync("GameLevelSelectScene");
    }

    //去商店购买金币
    public void OnBuyCoin()
    {
        // Moves to the shop and closes both this dialog and the not-enough-coins prompt.
        SoundManager.Instance.PlayClickSound();
        ShopDialog.SetActive(true);
        this.gameObject.SetActive(false);
        CoinNoEnoughDialog.SetActive(false);
    }

    public void OnClose()
    {
        SoundManager.Instance.PlayClickSound();
        CoinNoEnoughDialog.SetActive(false);
    }
}
