/*
 * Runs one level scene. Awake spawns the chosen hero at the current save point, or at a fixed
 * start before the guide is complete, and points the camera at it. While playing, each frame
 * refreshes the progress and timer labels. PlayerCollision forwards the hero's contacts into
 * checkGameState, which acts on the tag of what was hit. Deaths and finishes wait two seconds via
 * Invoke before a dialog opens, and its buttons restart, continue, pause or leave. Coins and
 * per-level checkpoints persist in GamePlayerPrefs, while RestartGame and ContinueGame set
 * TheGame.Instance fields before reloading so the next Awake reads them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class GameLogic : MonoBehaviour
{
	public GameObject gameOverDialog;
	public GameObject gameContinueDialog;
	public GameObject gamePauseDialog;
	public GameObject gameCompleteDialog;
	public GameObject gameRateDialog;
	public Text gameProgress;
	public Text gameTimes;
	public Text gameCoins;

	public Transform coinsImageTransform;
    
    public AudioClip sound_hero_died;
    public AudioClip sound_coin;
    public AudioClip sound_coins;

    private float mLevelLenght;
	private float mProgress;
    private float mTimes;
    
    private GameObject mPlayer;

	void Awake()
	{
        // Dividing by the aspect keeps the visible width fixed at 2 × 11.04 = 22.08 units on every
        // screen; at 16:9 the size becomes about 6.21.
        Camera.main.orthographicSize = 11.04f / Camera.main.aspect;
        
        TheGame.Instance.CurrentStatus = TheGame.GameStatus.GamePlaying;

		// A missing hero-number entry reads back as 0, so the first name in gameHeroNames is used.
		string heroName = TheGame.Instance.gameHeroNames[GamePlayerPrefs.GetInt("GameCurrentHeroNum")];
		mPlayer = Instantiate(Resources.Load(heroName)) as GameObject;
		mPlayer.transform.SetParent(this.transform.parent);
		
		CharacterController playerController = mPlayer.GetComponent<CharacterController>();
		// -48 is the start used before the guide is complete; only x is replaced, and the prefab's
		// y and z are kept.
		float currentSavePoint= 
            TheGame.Instance.IsGuideComplete()? TheGame.Instance.CurrentSavePoint :-48.0f;
		playerController.transform.position = new Vector3(currentSavePoint,
                    playerController.transform.position.y,playerController.transform.position.z);
      
		Camera.main.GetComponent<CameraFollow>().target = playerController.transform;
		
        // Adding 0 only shows the stored total on the label.
        updateCoins(0);
        mTimes = TheGame.Instance.CurrentGameTimes;
        
        // Progress is the hero's x divided by this x, so it is measured from the world origin to
        // the end point.
        mLevelLenght = GameObject.FindWithTag("EndPoint").transform.position.x;

        TheGame.Instance.HideBannerAd(); 
	}

	void OnDisable()
	{
		mPlayer = null;

		// Frees assets nothing references any more, such as the hero prefab loaded through
		// Resources.
		Resources.UnloadUnusedAssets();
	}

    void Update()
	{
		// The paused, dead and finished states all fail this check, which freezes both the timer
		// and the progress label.
		if (TheGame.Instance.CurrentStatus == TheGame.GameStatus.GamePlaying && TheGame.Instance.IsGuideComplete())
		{
			updateProgess();
			updateTime();
		}
	}

	void updateTime()
	{
        mTimes +=  Time.deltaTime; 
		// The label is rebuilt only every third frame and shows whole seconds.
		if (gameTimes && Time.frameCount % 3 == 0)
		{
            int time_sec = (int)mTimes;
            TheGame.SetFormatTimeText(gameTimes, time_sec);
		}	
	}

	void updateProgess()
	{
		if (gameProgress)
		{		
			float currentProgress = mPlayer.transform.position.x / this.mLevelLenght;
			// The text changes only after a move of at least one point: from 0.495, a value of
			// 0.503 is ignored but 0.506 updates. The clamp shows 100% once the hero passes the
			// end, and "0%" turns 0.5 into "50%".
			if (Mathf.Abs(currentProgress - this.mProgress) >= 0.01)
			{
                this.mProgress = currentProgress;
				this.mProgress = this.mProgress >= 1 ? 1 : this.mProgress;
				gameProgress.text = this.mProgress.ToString("0%");
			}
		}
	}
	
	void updateCoins(int coin)
	{
		if (gameCoins)
		{	
			// The stored total changes only when gameCoins is assigned; the amount passed in is
			// added to it and written back.
			int coins = GamePlayerPrefs.GetInt("CoinCount") + coin;
			GamePlayerPrefs.SetInt("CoinCount", coins);

			gameCoins.text = coins.ToString();
		}
	}

	void collectCoinEffect(GameObject obj)
	{
		// Clearing the tag first means a second contact with the same coin no longer matches
		// "Coin" in checkGameState.
		obj.tag = "Untagged";
		int coin = 1;

		if (GamePlayerPrefs.GetInt("HasBuyDoubleCoins") == 1)
		{
			coin = 2;
		}

		Vector3 position = obj.transform.position;

		for (int i = 0;i < coin;i++)
		{
			// Each copy of the coin flies to the coin label and adds one coin to the total when its
			// sequence ends.
			GameObject coinsImage = Instantiate(obj);
			coinsImage.transform.SetParent(obj.transform.parent);
			coinsImage.transform.position = new Vector3(position.x, position.y + 1, position.z);

			coinsImage.transform.localScale = Vector3.zero;
			coinsImage.tag = "Untagged";

			var sequence = DOTween.Sequence();
			// Copy i scales in over i × 0.1 s (0 s, then 0.1 s), which staggers the copies before
			// each one takes 0.3 s to reach the label.
			sequence.Append(coinsImage.transform.DOScale(Vector3.one, i * 0.1f));
			sequence.Append(coinsImage.transform.DOMove(gameCoins.transform.position, 0.3f).SetEase(Ease.Linear));
			sequence.AppendCallback(() =>
			{
				updateCoins(1);
				Destroy(coinsImage);
			});
		}

		// The original is hidden and destroyed right away; the copies are separate objects and
		// finish on their own.
		obj.SetActive(false);
        Destroy(obj);
    }

    void checkGameState(GameObject obj)
    {
        // The checks run in this order, and an object matches at most one branch. Coins count only
        // while active.
        if (obj.CompareTag("Stuff") )
        {
            SoundManager.Instance.PlaySound(sound_hero_died);
            GameHandle();
        }
        else if (obj.CompareTag("Coin") && obj.activeSelf)
        {
            SoundManager.Instance.PlaySound(sound_coin);
            this.collectCoinEffect(obj);
        }
        else if (obj.CompareTag("SavePoint"))
        {
            // The checkpoint is kept only in memory; ContinueGame is what writes it to the level's
            // LastSavePoint.
            TheGame.Instance.CurrentSavePoint = obj.transform.position.x;
        }
        else if(obj.CompareTag("EndPoint"))
        {
            // This reaches PlayerController.PlayFinishAnimation, which sets the status to
            // GameFinished and disables the hero's collider.
            mPlayer.SendMessage(PlayerController.Msg_Finished_Game);
            Invoke("ShowGameCompleteDialog", 2);

            obj.GetComponent<BoxCollider>().enabled = false;
            obj.GetComponent<LoopMove>().Stop();
            // Clearing the target stops the camera so the hero can be carried off screen.
            Camera.main.GetComponent<CameraFollow>().target = null;

			var sequence = DOTween.Sequence();
			sequence.Append(mPlayer.transform.DOScale(0.7f, 0.3f));
			// The hero shrinks, moves to 0.7 below the end point and is parented to it, so the end
			// point's rise to y = 50 lifts the hero with it.
			sequence.Append(mPlayer.transform.DOMove(obj.transform.position - new Vector3(0,0.7f,0), 0.7f));
			sequence.AppendCallback(() =>
			{
				mPlayer.transform.parent = obj.transform;
			});
			sequence.Append(obj.transform.DOMoveY(50.0f, 1.0f).SetEase(Ease.InQuad));
		}
    }

	/// <summary>
	/// The PlayerCollision relay calls this and OnPlayerTriggerEnter.
	/// </summary>
	public void OnPlayerCollision(Collision other)
	{
		checkGameState(other.gameObject);

	}
	
	public void OnPlayerTriggerEnter(Collider other)
	{
        checkGameState(other.gameObject);
    }

	void KillHero()
	{
		mPlayer.SendMessage(PlayerController.Msg_Kill_Hero);

		var sequence = DOTween.Sequence();
		// Turning off the collider child and the CharacterController stops further contacts and
		// movement. Then the hero hops up 0.5, turns over and drops back to the y read when the
		// tween was built.
		mPlayer.transform.Find("PlayerCollider").gameObject.SetActive(false);
		mPlayer.GetComponent<CharacterController>().enabled = false;
		sequence.Append(mPlayer.transform.DOLocalMoveY(mPlayer.transform.localPosition.y + 0.5f, 0.1f).SetEase(Ease.InQuad));
		sequence.Append(mPlayer.transform.DOLocalRotate(new Vector3(-90, 90, 0), 0.1f));
		sequence.Append(mPlayer.transform.DOLocalMoveY(mPlayer.transform.localPosition.y, 0.1f).SetEase(Ease.InQuad));

    }

	void GameHandle()
	{
		// The guard lets only the first fatal hit count, because the status becomes GameOver right
		// after.
		if (TheGame.Instance.CurrentStatus == TheGame.GameStatus.GamePlaying)
		{
			this.AddPlayCount();
			TheGame.Instance.CurrentStatus = TheGame.GameStatus.GameOver;
			
			string currentGameLevel=SceneManager.GetActiveScene().name;
			// If the current checkpoint is not past the one last continued from on this level, the
			// run ends. With LastSavePoint 120, a save point of 120 gives game over and 200 offers
			// a continue. Before the guide is complete, this branch shows nothing.
			if(TheGame.Instance.CurrentSavePoint<=GamePlayerPrefs.GetFloat("LastSavePoint"+currentGameLevel))
			{ 
				if(TheGame.Instance.IsGuideComplete())
				{
					this.KillHero();
					Invoke("ShowGameOverDialog", 2.0f);
				}
			}
			else 
			{
				this.KillHero();
				
				// A continue is offered when the player has the 50 coins ContinuePlayByCoin
				// charges or a rewarded video is available.
				if(GamePlayerPrefs.GetInt("CoinCount") >= GameData.ContinuePlayCoins || CrossPlatform.Instance.HasRewardAD())
				{
					Invoke("ShowGameContinueDialog", 2);
				}
				else
				{
					Invoke("ShowGameOverDialog", 2);
				}
			}	
		}
	}

	private void AddPlayCount()
	{
		string currentGameLevel=SceneManager.GetActiveScene().name;
		// The count is kept per scene name, and a missing entry starts from 0.
		string playCount="GamePlayCount"+currentGameLevel;
		int play_count = GamePlayerPrefs.GetInt(playCount) + 1;
		
		GamePlayerPrefs.SetInt(playCount,play_count);

	}

    public void ShowGameOverDialog()
    {
        SoundManager.Instance.PlayClickSound();
        // Progress and time go to TheGame before the dialog opens, and KillAll stops the death
        // tween.
        TheGame.Instance.CurrentGameProgress = this.mProgress;
        TheGame.Instance.CurrentGameTimes = this.mTimes;
		this.gameContinueDialog.SetActive(false);
		this.gameOverDialog.SetActive(true);
		DOTween.KillAll();

		TheGame.Instance.ShowBannerAd(true);
		// This counter grows on every game over. A count of 0 is skipped, multiples of 3 show a
		// full-screen ad, and other multiples of 4 show the rate prompt: counts 3, 6, 9 and 12
		// show an ad, and 4, 8 and 16 show the prompt.
		int showScreenAd = GamePlayerPrefs.GetInt("KeyShowOverScreenAd");
		if (showScreenAd != 0)
		{
			if (showScreenAd % 3 == 0)
			{
				TheGame.Instance.ShowScreenAd();
			}
			else if (showScreenAd % 4 == 0)
			{
				showRateDialog();
			}
		}
		GamePlayerPrefs.SetInt("KeyShowOverScreenAd", (showScreenAd + 1));
	}

	public void ShowGameCompleteDialog()
	{

        if (TheGame.Instance.CurrentStatus == TheGame.GameStatus.GameFinished)
        {
            // Setting GameOver makes Update stop the timer and progress and keeps a second call
            // out. A full-screen ad follows every completion.
            TheGame.Instance.CurrentStatus = TheGame.GameStatus.GameOver;
            TheGame.Instance.CurrentGameTimes = this.mTimes;
            this.gameCompleteDialog.SetActive(true);
            DOTween.KillAll();

            TheGame.Instance.ShowBannerAd(true);

			TheGame.Instance.ShowScreenAd();
        }
	}

	public void RestartGame()
	{
		SoundManager.Instance.PlayClickSound();
		// Clear drops every tween before the reload. The save point and time come from this
		// level's stored values, so a restart goes back to the checkpoint last continued from, not
		// the newest one touched.
		DOTween.Clear();
		
		string currentGameLevel=SceneManager.GetActiveScene().name;
		TheGame.Instance.CurrentSavePoint = GamePlayerPrefs.GetFloat("LastSavePoint" + currentGameLevel);
        TheGame.Instance.CurrentGameTimes = GamePlayerPrefs.GetFloat("CurrentGameTime" + currentGameLevel);
        Invoke("ReLoadThisScene", 0.05f);
	}

	private void ShowGameContinueDialog()
	{
        // The elapsed time goes to TheGame so a continue resumes the clock, because Awake reads
        // CurrentGameTimes.
        TheGame.Instance.CurrentGameTimes = this.mTimes;  
		DOTween.Clear();		
		this.gameContinueDialog.SetActive(true);

        TheGame.Instance.ShowBannerAd(true);
	}

	private void ContinueGame()
	{
		string currentGameLevel=SceneManager.GetActiveScene().name;
		// Storing the checkpoint makes GameHandle end the run if the hero dies again before
		// passing it.
		GamePlayerPrefs.SetFloat("LastSavePoint" + currentGameLevel, TheGame.Instance.CurrentSavePoint);
		Invoke("ReLoadThisScene", 0.05f);
	}	
	
	public void ReLoadThisScene()
	{
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	public void BackSceneSelectLayer()
	{
		SoundManager.Instance.PlayClickSound();
		TheGame.Instance.LoadSceneAsync("GameLevelSelectScene");
		SoundManager.Instance.ChangeMusic(MusicType.MusicStart);
	}

	public void PauseGame()
	{
		SoundManager.Instance.PlayClickSound();
        TheGame.Instance.CurrentStatus = TheGame.GameStatus.GamePause;

        DOTween.PauseAll();
        this.gamePauseDialog.SetActive(true);
		
        TheGame.Instance.ShowBannerAd(true);
		// The counter cycles through 0 to 3: the first three pauses raise it, and the fourth shows
		// a full-screen ad and resets it to 0.
		int showScreenAd = GamePlayerPrefs.GetInt("KeyShowPauseScreenAd");
		if (showScreenAd >= 3)
		{
			GamePlayerPrefs.SetInt("KeyShowPauseScreenAd", 0);
			TheGame.Instance.ShowScreenAd();
		}
		else
		{
			GamePlayerPrefs.SetInt("KeyShowPauseScreenAd", ++showScreenAd);
		}
	}

	public void ResumeGame()
	{
		SoundManager.Instance.PlayClickSound();
		// The resume is deferred 0.05 s; InvokeResumeGame then hides the dialog, resumes the
		// tweens and sets GamePlaying, which restarts Update's timer.
		Invoke("InvokeResumeGame", 0.05f);
	}
	
	void InvokeResumeGame()
	{
		this.gamePauseDialog.SetActive(false);
        DOTween.PlayAll();
        TheGame.Instance.CurrentStatus = TheGame.GameStatus.GamePlaying;

        TheGame.Instance.HideBannerAd();
	}
	
	public void ContinuePlayByCoin()
	{
        SoundManager.Instance.PlayClickSound();
        int coins = GamePlayerPrefs.GetInt("CoinCount");
		// The price matches the 50-coin check in GameHandle; with fewer coins the button does
		// nothing.
		if(coins >= GameData.ContinuePlayCoins)
		{
			GamePlayerPrefs.SetInt("CoinCount",coins - GameData.ContinuePlayCoins);
			GamePlayerPrefs.SetInt("KeyHasContinueGame", 1); 
			this.ContinueGame();
		}
	}

	public void ContinuePlayByVideo()
	{
		SoundManager.Instance.PlayClickSound();
		// OnVideoWatched removes this listener when it runs, so one completed video leads to only
		// one continue.
		CrossPlatform.Instance.OnRewardVideoCompleteEvent.AddListener(OnVideoWatched);
		CrossPlatform.Instance.ShowRewardAD();		
	}

	private void OnVideoWatched()
	{
		CrossPlatform.Instance.OnRewardVideoCompleteEvent.RemoveListener(OnVideoWatched);
		GamePlayerPrefs.SetInt("KeyHasContinueGame", 1);
		this.ContinueGame();
	}

	public void Rate()
	{
        SoundManager.Instance.PlayClickSound();
        // The flag keeps showRateDialog from opening the prompt again.
        GamePlayerPrefs.SetInt("KeyHasRateApp", 1);
		CrossPlatform.Instance.RateGame("YOUR_APP_STORE_ID");
	}

	public void Share()
	{
		SoundManager.Instance.PlayClickSound();
		TheGame.Instance.ShareGameLevel();		
	}

	public void Rank()
	{
		SoundManager.Instance.PlayClickSound();
		TheGame.Instance.LevelRank();
	}

	public void GetCoinByFree(GameObject target)	//get coin by click 
	{
		SoundManager.Instance.PlayClickSound();
		// Gifts are handled only when KeyGetGiftStatus is 1. This method adds no coins itself; it
		// plays the sound and sends RestartCountDown to the target.
		if (GamePlayerPrefs.GetInt("KeyGetGiftStatus") == GameData.GiftReady && target && target.activeSelf)
		{
			SoundManager.Instance.PlaySound(this.sound_coins);

			target.SendMessage("RestartCountDown");
		}
	}

	public void GetCoinByVideo(GameObject target)	//get coin by video
	{
		SoundManager.Instance.PlayClickSound();
		if (target && target.activeSelf)
		{
			// The target handles the click through its own ClickWatchVideo method.
			target.SendMessage("ClickWatchVideo");
		}
	}

	void showRateDialog()		//show rate 
	{
		if (GamePlayerPrefs.GetInt("KeyHasRateApp") == 0)
		{
			this.gameRateDialog.SetActive(true);
		}
		else
		{
			this.gameRateDialog.SetActive(false);
		}
	}

	public void CloseRateDialog()
	{
		SoundManager.Instance.PlayClickSound();
		this.gameRateDialog.SetActive(false);
	}

	public void ClickRateDialog()
	{
		SoundManager.Instance.PlayClickSound();
		this.Rate();	
		this.CloseRateDialog();
	}
}
