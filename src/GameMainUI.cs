/*
 * Runs the main menu: on start it slides the title and buttons in with staggered bounce tweens,
 * and its button handlers open the level select scene, swap this panel for the hero or shop
 * dialog, toggle sound and music, or call the share, rate and leaderboard services.
 */
using Lean;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameMainUI : MonoBehaviour {
    public GameObject GameShopDialog;
    public GameObject HeroSelectDialog;
    public GameObject mainDialogSettingButtonPanel;

    public GameObject btPlay;
    public GameObject btSetting;
    public GameObject btHero;
    public GameObject btStore;
    public GameObject titleGame;
    public Button btSound;
    public Button btMusic;

    // Use this for initialization
    void Start()
    {
        // The offsets below are set for a 2208 by 1242 layout and scaled to the current screen; on
        // a 1104-wide screen, the 413 offset becomes 206.5.
        float divX = Screen.width / 2208f;
        float divY = Screen.height / 1242f;

        titleGame.transform.DOMove(titleGame.transform.position + new Vector3(0f, -504f * divY, 0f), 1f).SetEase(Ease.OutBounce);
        // Each animation starts 0.2 seconds after the previous one, so the title and the four
        // buttons arrive in a cascade.
        btPlay.transform.DOScale(1f, 1f).SetDelay(0.2f).SetEase(Ease.OutBounce);
        btSetting.transform.DOMove(btSetting.transform.position + new Vector3(413f * divX, 0f, 0f), 1f).SetDelay(0.4f).SetEase(Ease.OutBounce);
        btHero.transform.DOMove(btHero.transform.position + new Vector3(-440f * divX, 0f, 0f), 1f).SetDelay(0.6f).SetEase(Ease.OutBounce);
        btStore.transform.DOMove(btStore.transform.position + new Vector3(-440f * divX, 0f, 0f), 1f).SetDelay(0.8f).SetEase(Ease.OutBounce);

        SoundManager.Instance.UpdateSoundButton(btSound);
        SoundManager.Instance.UpdateMusicButton(btMusic);
    }

    void OnEnable()
    {
        TheGame.Instance.ShowBannerAd(true);
    }

    public void OnPlayGame(){
        SoundManager.Instance.PlayClickSound();
        TheGame.Instance.LoadSceneAsync("GameLevelSelectScene");
    }
    
    public void OnHeroSelect(){
        SoundManager.Instance.PlayClickSound();
        // Re-enabling this panel later shows the banner again through OnEnable.
        gameObject.SetActive(false);
        HeroSelectDialog.SetActive(true);
        TheGame.Instance.HideBannerAd();
    }
    
    public void OnShop(){
        SoundManager.Instance.PlayClickSound();
        gameObject.SetActive(false);
        GameShopDialog.SetActive(true);
        TheGame.Instance.HideBannerAd();
    }
    
    public void OnRate(){
        SoundManager.Instance.PlayClickSound();
        GamePlayerPrefs.SetInt("KeyHasRateApp", 1);
        CrossPlatform.Instance.RateGame("YOUR_APP_STORE_ID");
    }
    
    public void OnShare(){
        SoundManager.Instance.PlayClickSound();
        TheGame.Instance.ShareGame();
    }
    
    public void OnRank()
    {
        SoundManager.Instance.PlayClickSound();
        TheGame.Instance.LevelRank();
    }

    public void OnSound()
    {
        SoundManager.Instance.PlayClickSound();
        SoundManager.Instance.SetSound(btSound);
    }
    
    public void OnMusic()
    {
        SoundManager.Instance.PlayClickSound();
        SoundManager.Instance.SetMusic(btMusic);
    }
    
    public void OnSetting(GameObject bt)
    {
        SoundManager.Instance.PlayClickSound();
        // Killing the running tween first lets a quick second tap reverse the panel instead of two
        // scale tweens running against each other.
        mainDialogSettingButtonPanel.transform.DOKill();
        // Any nonzero width, including a panel that is still opening, counts as open, so the tap
        // closes it.
        if(mainDialogSettingButtonPanel.transform.localScale.x > 0)
        {
            mainDialogSettingButtonPanel.transform.DOScale(0, 0.2f);
        }else{
            mainDialogSettingButtonPanel.transform.DOScale(1, 0.2f);
        }
    }

    private void Update()
    {
        // On Android the back key maps to Escape, and pressing it quits the app from the main
        // menu.
        if (Application.platform == RuntimePlatform.Android && Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
