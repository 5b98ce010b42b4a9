/*
 * Drives the level selection screen: it shows the coin total, removes lock masks from levels
 * stored as unlocked, shows each level's best progress, and starts a level or unlocks it with
 * coins, a reward video or a share. Lock masks and progress labels are cached in two dictionaries
 * keyed by level name, and UnLockLevel uses both to reveal a level in place. Video and share
 * unlocks take two steps: the requested level number is stored first, and the level is unlocked
 * only when CrossPlatform raises its completion event, which is listened to only while this
 * component is enabled.
 */
using Lean;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class GameLevelSelectUI : MonoBehaviour {
    
    /// <summary>
    /// Level number waiting for a video or share to finish; a newer request overwrites it, so only
    /// the last requested level is unlocked.
    /// </summary>
    private int mWaitUnlockNum;
    private string mSceneName;
    public GameObject CoinNoEnoughDialog;
    public TextMeshProUGUI CoinText;
    /// <summary>
    /// Lock mask objects of still-locked levels, keyed by level name; an entry is removed once its
    /// level is unlocked.
    /// </summary>
    private Dictionary<string, GameObject> mLevelItems = new Dictionary<string, GameObject>();
    /// <summary>
    /// Progress label objects keyed by level name, filled by UpdateLevelLock.
    /// </summary>
    private Dictionary<string, GameObject> mProgessText = new Dictionary<string, GameObject>();
    
    // Use this for initialization
    void Start () {
        UpdateCoinText();
        // Must run before UpdateProgessText, which only visits the labels this call collects.
        UpdateLevelLock();
        UpdateProgessText();
        TheGame.Instance.HideBannerAd();
    }
    
    public void UpdateLevelLock() {
        for(int i=0;i< GameData.ChapterCount;i++)
        {
            // Chapter objects are numbered from 1 in the hierarchy, while the levels inside them
            // are numbered from 0.
            GameObject chapter = GameObject.Find(string.Format("Canvas/ChapterScrollView/Viewport/Content/Chapter{0}",i + 1));
            if (chapter)
            {
                for (int j = 0; j < GameData.ChapterPerLevelCount; j++)
                {
                    Transform levelTransform = chapter.transform.Find(string.Format("Level{0}", j));
                    if (levelTransform)
                    {
                        Transform ProgessText = levelTransform.Find("ProgessText");
                        if (ProgessText)
                        {
                            // Dictionary.Add throws on a repeated key, so each level name must
                            // appear once and this method can run only once per instance.
                            mProgessText.Add(TheGame.Instance.GameLevelNames[i, j], ProgessText.gameObject);
                        }
                        Transform maskTransform = levelTransform.Find("MaskImage");
                        if (maskTransform)
                        {
                            ProgessText.gameObject.SetActive(false);
                            // Unlocked levels lose their mask and show their progress; locked ones
                            // keep the mask and hide the progress text.
                            if(GamePlayerPrefs.GetInt(TheGame.Instance.GameLevelNames[i, j]) == GameData.GameLevelUnLock)
                            {
                                Destroy(maskTransform.gameObject);
                                ProgessText.gameObject.SetActive(true);
                            }
                            else
                            {
                                mLevelItems.Add(TheGame.Instance.GameLevelNames[i, j], maskTransform.gameObject);
                            }
                        }
                    }
                }
            }
        }
    }
    
    public void OnStartGameBySceneName(int sceneNum)
    {
        SoundManager.Instance.PlayClickSound();
        mSceneName = TheGame.Instance.GetLevelNameByNum(sceneNum);
        // Resumes this level's saved checkpoint and elapsed time, both stored under keys suffixed
        // with the level name.
        TheGame.Instance.CurrentSavePoint = GamePlayerPrefs.GetFloat("LastSavePoint" + mSceneName);
        TheGame.Instance.CurrentGameTimes = GamePlayerPrefs.GetFloat("CurrentGameTime" + mSceneName);
        TheGame.Instance.CurrentLevelNum = sceneNum;
        // ScrollLevelSelectScene reads this value to open the chapter page that holds this level
        // on the next visit.
        GamePlayerPrefs.SetInt("GameCurrentLevelNum", TheGame.Instance.CurrentLevelNum);
        // Loading is deferred by 0.05 seconds, so the music change below runs before the scene
        // load starts.
        Invoke("ReLoadThisScene", 0.05f);
        SoundManager.Instance.ChangeMusic(MusicType.MusicGame);
    }
    
    public void ReLoadThisScene()
    {
        TheGame.Instance.LoadSceneAsync(mSceneName);
    }
    
    public void UnLockByVideo(int sceneNum)
    {
        SoundManager.Instance.PlayClickSound();
        if (CrossPlatform.Instance.HasRewardAD())
        {
            mWaitUnlockNum = sceneNum;
            CrossPlatform.Instance.ShowRewardAD();
        }
        else
        {
            TheGame.Instance.ShowAlertDialog("NoVideo","OK");
        }
    }
    
    public void UnLockByShare(int sceneNum)
    {
        SoundManager.Instance.PlayClickSound();
        mWaitUnlockNum = sceneNum;
        TheGame.Instance.ShareGame();
    }
    
    public void UnLockByCoin(int sceneNum)
    {
        SoundManager.Instance.PlayClickSound();
        // Coins are deducted before the unlock; if the balance is below the cost, nothing changes
        // and the shortage dialog opens.
        if (GamePlayerPrefs.GetInt("CoinCount") >= GameData.UnLockLevelCoins)
        {
            UpdateCoinCount();
            UnLockLevel(sceneNum);
        }
        else
        {
            CoinNoEnoughDialog.SetActive(true);
        }
    }
    
    public void OnBack()
    {
        SoundManager.Instance.PlayClickSound();
        TheGame.Instance.LoadSceneAsync("GameMainScene");
    }

    private void UpdateCoinCount()
    {
        int current = GamePlayerPrefs.GetInt("CoinCount") - GameData.UnLockLevelCoins;
        GamePlayerPrefs.SetInt("CoinCount",current);
        UpdateCoinText();
    }

    private void UpdateCoinText()
    {
        if (CoinText)
        {
            CoinText.text = GamePlayerPrefs.GetInt("CoinCount").ToString();
        }
    }

    private void UpdateProgessText()
    {
        GameObject item = null;
        TextMeshProUGUI itemText = null;
        foreach (string key in mProgessText.Keys) {
            item = mProgessText[key];
            itemText = item.GetComponent<TextMeshProUGUI>();
            string bestProgressKey = "GameBestProgress" + key;
            float bestProgress = GamePlayerPrefs.GetFloat(bestProgressKey);
            // Stored progress is a fraction, so 0.75 is shown as "75%"; the key prefix is the same
            // one GameOverUI writes.
            itemText.text = bestProgress.ToString("0%");
        }
    }

    private void UnLockLevel(int sceneNum)
    {
        string key = TheGame.Instance.GetLevelNameByNum(sceneNum);
        // The unlock is saved first, then the mask is destroyed and the progress label is shown
        // without reloading the scene.
        GamePlayerPrefs.SetInt(key, GameData.GameLevelUnLock);
        GameObject item = mLevelItems[key];
        if (item){
            mLevelItems.Remove(key);
            Destroy(item);
        }
        
        GameObject progessText = mProgessText [key];
        if(progessText){
            progessText.SetActive(true);
        }
    }

    public void OnClose()
    {
        SoundManager.Instance.PlayClickSound();
        CoinNoEnoughDialog.SetActive(false);
    }

    private void OnVideoWatched()
    {
        UnLockLevel(mWaitUnlockNum);
    }

    private void OnShareGameSuccessed()
    {
        UnLockLevel(mWaitUnlockNum);
    }

    void OnEnable()
    {
        CrossPlatform.Instance.OnRewardVideoCompleteEvent.AddListener(OnVideoWatched);
        CrossPlatform.Instance.OnShareGameFinishedEvent.AddListener(OnShareGameSuccessed);
    }

    void OnDisable()
    {
        CrossPlatform.Instance.OnRewardVideoCompleteEvent.RemoveListener(OnVideoWatched);
        CrossPlatform.Instance.OnShareGameFinishedEvent.RemoveListener(OnShareGameSuccessed);
    }
}
