/*
 * Sets up services that live across scenes: 60 fps and the localization, sound and platform
 * objects. Each prefab is instantiated only when no object with its name exists, renamed to that
 * name and kept alive with DontDestroyOnLoad, so later scenes reuse it. Once per app run, when the
 * network is up, it may show a cross-promotion ad that hides the banner while loaded and shows it
 * again when closed.
 */
using UnityEngine;

public class InitGlobalObject : MonoBehaviour
{
	public GameObject CrossPlatformPrefab;
	public GameObject LeanLocalizationPrefab;
	public GameObject CrossAdsPrefab;
    public GameObject soundManagerPrefab;

	void Awake()
	{
		Application.targetFrameRate = 60;
        
		GameObject LeanLocalization = GameObject.Find(LeanLocalizationPrefab.name);
		if (LeanLocalization == null)
		{
			LeanLocalization = Instantiate(LeanLocalizationPrefab, Vector3.zero, Quaternion.identity);
			// The rename lets the Find above match on later loads; a clone keeps a "(Clone)"
			// suffix otherwise, and a copy would be made every time.
			LeanLocalization.name = LeanLocalizationPrefab.name;
			DontDestroyOnLoad(LeanLocalization);
		}

        GameObject goSoundManager = GameObject.Find(soundManagerPrefab.name);
        if (goSoundManager == null)
        {
            goSoundManager = Instantiate(soundManagerPrefab, Vector3.zero, Quaternion.identity);
            goSoundManager.name = soundManagerPrefab.name;
            DontDestroyOnLoad(goSoundManager);
        }

		GameObject gameCrossPlatform = GameObject.Find(CrossPlatformPrefab.name);
		if (gameCrossPlatform == null)
		{
			gameCrossPlatform = Instantiate(CrossPlatformPrefab, Vector3.zero, Quaternion.identity);
			gameCrossPlatform.name = CrossPlatformPrefab.name;
			DontDestroyOnLoad(gameCrossPlatform);
		}

		if (CrossPlatform.Instance.IsNetworkAvailable() && TheGame.Instance.IsNewStartGame == false) //network is available
		{
			GameObject CrossScreenAd = GameObject.Find(CrossAdsPrefab.name);
			// IsNewStartGame limits this block to the first Awake of the run.
			TheGame.Instance.IsNewStartGame = true;

			if (CrossScreenAd == null)
			{
				int showScreenAd = GamePlayerPrefs.GetInt("KeyCrossScreenAd");
				// The counter grows on each such start. The ad shows when it reads 2 or 4 and
				// above, and after an ad, values over 9 restart at 0, so the next stored value is
				// 1.
				if (showScreenAd == 2 || showScreenAd >= 4)//赞助商广告
				{
					CrossScreenAd = Instantiate(CrossAdsPrefab, Vector3.zero, Quaternion.identity); 
					CrossScreenAd.name = CrossAdsPrefab.name;
					CrossScreenAds.Instance.OnCrossAdsLoadSucceed.AddListener(HideBannerAd);//hide banner  ad
					CrossScreenAds.Instance.OnCrossAdsClosed.AddListener(ShowBannerAd); //show banner ad when closed crossAd
					CrossScreenAds.Instance.LoadScreenAds();	

					showScreenAd = showScreenAd > 9 ? 0 : showScreenAd;
				}
				GamePlayerPrefs.SetInt("KeyCrossScreenAd", (showScreenAd + 1));
			}
		}
	}

	void Start()
	{
		this.Invoke("ShowBannerAd", 0.0f);
	}

	void ShowBannerAd()
	{
		TheGame.Instance.ShowBannerAd(true);
	}

	void HideBannerAd()
	{
		TheGame.Instance.HideBannerAd();
	}
}
