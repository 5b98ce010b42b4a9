// The start: does the Unity host's part for the game's scripts. It builds the prefabs and the scenes with
// only the objects that the scripts look up, bind or need for their jobs (blank placeholders stand for
// art and sound), loads GameMainScene and runs the commands typed on standard input, one a line.
using System;
using System.IO;
using Lean;
using Lean.Touch;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Set at the start of Build, before anything is made, so any later call returns at once and no
/// prefab or scene is registered twice.
/// </summary>
public static class Host
{
    static bool built;
    /// <summary>
    /// Prefab handles filled by Build and read by the scene builders when they run. A builder run
    /// before Build would find these static fields still null.
    /// </summary>
    static GameObject crossPlatform, crossAds, localization, soundManager, coinsFly, car, splash;

    /// <summary>
    /// Build must come first: it registers the GameMainScene builder that Begin loads, and the
    /// prefabs that builder hands out. Each line of standard input then goes to Do in turn.
    /// </summary>
    public static void Main()
    {
        Build();
        Begin();
        string line;
        // The quit flag is checked before each read, so once a script asks to quit no further line
        // is consumed. End of input, where ReadLine gives null, also ends the loop.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Do(line);
        }
        // Prints quit only when the loop ended on a quit request, not when input simply ran out.
        if (Application.quitRequested)
        {
            Console.WriteLine("quit");
        }
    }

    /// <summary>Loads the first scene, as Unity does when the app starts.</summary>
    public static void Begin()
    {
        // The scene name needs a builder registered by Build's AddScene calls, and the
        // Engine.Run(1) below happens before Main reads any command.
        SceneManager.LoadScene(GameSceneName.GameMainScene);
        Engine.Run(1);
    }

    public static void Do(string line)
    {
        // Splitting drops empty entries, so extra spaces are harmless and a blank line does
        // nothing. Argument counts are not checked: a command short of a word throws
        // IndexOutOfRangeException, and float.Parse throws on text that is not a number.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        // Commands that end in break fall through to the single Engine.Run(1) at the end of Do.
        // The wait, show and unknown cases return without it.
        switch (words[0])
        {
            case "click":
                // GameObject.Find matches by name and only among active objects, so a button
                // inside an inactive dialog is reported as no active object. Example: click
                // SoundButton Method 3 sends Method with the int 3.
                GameObject button = GameObject.Find(words[1]);
                if (!button)
                {
                    Console.WriteLine("no active object " + words[1]);
                    return;
                }
                // Words after the method name are joined back with single spaces into one argument
                // for Argument. With no such words the message carries null.
                button.SendMessage(words[2], words.Length > 3 ? Argument(string.Join(" ", words, 3, words.Length - 3)) : null);
                break;
            case "press":
                // press and release are separate commands, so a finger can stay down across other
                // commands, as in press 100 300, then wait 2, then release.
                LeanTouch.Press(float.Parse(words[1]), float.Parse(words[2]));
                break;
            case "release":
                LeanTouch.Release();
                break;
            // tap keeps the finger down through one Engine.Run(1) before releasing. It then gets
            // the usual Engine.Run(1) after the switch, so two runs in all.
            case "tap":
                LeanTouch.Press(float.Parse(words[1]), float.Parse(words[2]));
                Engine.Run(1);
                LeanTouch.Release();
                break;
            case "drag":
                GameObject dragged = GameObject.Find(words[1]);
                // Both points sit at Screen.height / 2 and differ only in x. Example: drag
                // ChapterScrollView 800 200 begins at x 800 and ends at x 200, a move of -600.
                Vector2 from = new Vector2(float.Parse(words[2]), Screen.height / 2), to = new Vector2(float.Parse(words[3]), Screen.height / 2);
                // Only begin and end handlers on the object itself are called, with one
                // Engine.Run(1) between them. Begin gets the start point as both press and current
                // position; end gets the press at from and the position at to.
                foreach (IBeginDragHandler handler in dragged.GetComponents<IBeginDragHandler>())
                {
                    handler.OnBeginDrag(new PointerEventData { pressPosition = from, position = from });
                }
                Engine.Run(1);
                foreach (IEndDragHandler handler in dragged.GetComponents<IEndDragHandler>())
                {
                    handler.OnEndDrag(new PointerEventData { pressPosition = from, position = to });
                }
                break;
            case "key":
                // Enum.Parse is case-sensitive here, so the word must match a KeyCode member
                // exactly, such as Escape. Any other word throws ArgumentException.
                Input.HoldKey(Enum.Parse<KeyCode>(words[1]));
                break;
            case "wait":
                Engine.Wait(float.Parse(words[1]));
                return;
            case "show":
                // With no second word Engine.Show gets null. Its text is printed with Write, which
                // adds no line break.
                Console.Write(Engine.Show(words.Length > 1 ? words[1] : null));
                return;
            default:
                Console.WriteLine("unknown command " + words[0]);
                return;
        }
        Engine.Run(1);
    }

    /// <summary>
    /// Turns argument text into the value SendMessage passes: an int if it parses as one, otherwise
    /// an active object of that name, otherwise the text itself. The order matters: 5 arrives as
    /// the int 5 even if an object named 5 is active; Canvas arrives as the Canvas object; hello
    /// world stays a string.
    /// </summary>
    static object Argument(string text)
    {
        int number;
        if (int.TryParse(text, out number))
        {
            return number;
        }
        GameObject target = GameObject.Find(text);
        return target ? (object)target : text;
    }

    /// <summary>
    /// SetParent(parent, false) keeps local values, so x, y and z become a position relative to the
    /// parent. With no parent they are a world position.
    /// </summary>
    static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent)
        {
            go.transform.SetParent(parent, false);
        }
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    static T Obj<T>(string name, Transform parent, float x = 0, float y = 0, float z = 0, bool active = true) where T : Component
    {
        // The component is added after SetActive, so on an object built with active false it
        // starts out on an inactive object. In Unity its Awake then waits until the object is
        // activated.
        return Obj(name, parent, x, y, z, active).AddComponent<T>();
    }

    /// <summary>
    /// Overwrites the tag and gives the object a width by height by depth box in its local units.
    /// Triggers (coins, save point, end point, water) report overlaps, while the others are solid.
    /// Example: Box(go, tag, true, 1, 4) gives a 1 by 4 by 1 trigger.
    /// </summary>
    static BoxCollider Box(GameObject go, string tag, bool trigger, float width, float height, float depth = 1)
    {
        go.tag = tag;
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.isTrigger = trigger;
        box.size = new Vector3(width, height, depth);
        return box;
    }

    /// <summary>The prefabs and the scene builders, once.</summary>
    public static void Build()
    {
        if (built)
        {
            return;
        }
        built = true;
        // Each prefab comes from a factory handed to Engine.Prefab. The returned object is what
        // the scene builders wire into the scripts.
        crossPlatform = Engine.Prefab(() => Obj<CrossPlatform>("CrossPlatform", null).gameObject);
        crossAds = Engine.Prefab(() => Obj<CrossScreenAds>("CrossScreenAds", null).gameObject);
        localization = Engine.Prefab(() =>
        {
            LeanLocalization lean = Obj<LeanLocalization>("LeanLocalization", null);
            // Phrases.txt is read from the program's base directory when this factory runs. A
            // missing file makes File.ReadAllLines throw.
            lean.LoadPhrases(File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Phrases.txt")));
            return lean.gameObject;
        });
        soundManager = Engine.Prefab(() =>
        {
            SoundManager sound = Obj<SoundManager>("SoundManager", null);
            sound.soundSource = sound.gameObject.AddComponent<AudioSource>();
            sound.musicSource = sound.gameObject.AddComponent<AudioSource>();
            sound.clickSound = new AudioClip { name = "click" };
            sound.startMusic = new AudioClip { name = "start music" };
            sound.gameMusic = new AudioClip { name = "game music" };
            sound.musicSource.clip = sound.startMusic;
            sound.soundNormalImage = new Sprite { name = "sound on" };
            sound.soundDisableImage = new Sprite { name = "sound off" };
            sound.musicNormalImage = new Sprite { name = "music on" };
            sound.musicDisableImage = new Sprite { name = "music off" };
            return sound.gameObject;
        });
        coinsFly = Engine.Prefab(() =>
        {
            // Both the effect and its CoinImage child start inactive. CoinsFlyEffect clones child
            // 0 as its template and activates each clone, so CoinImage must stay the first child.
            GameObject effect = Obj<CoinsFlyEffect>("CoinsFlyEffect", null, active: false).gameObject;
            Obj<Image>("CoinImage", effect.transform, active: false);
            return effect;
        });
        car = Engine.Prefab(() =>
        {
            GameObject go = Obj<Animator>("Car", null).gameObject;
            // AnimationSpeedSetting finds its Animator with GetComponentInChildren, which searches
            // the object itself too. That makes the Animator on this root the one it drives.
            go.AddComponent<AnimationSpeedSetting>();
            return go;
        });
        splash = Engine.Prefab(() => Obj<ParticleSystem>("WaterSplash", null).gameObject);
        // Registers six hero prefabs in Resources under the paths Heros/hero1 to Heros/hero6.
        for (int i = 1; i <= 6; i++)
        {
            Resources.Add("Heros/hero" + i, Engine.Prefab(() =>
            {
                GameObject hero = Obj("hero" + i, null);
                // GameGuide finds the hero through this Player tag with FindWithTag.
                hero.tag = GameTags.Player;
                hero.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
                hero.AddComponent<Animator>();
                hero.AddComponent<AudioSource>();
                hero.AddComponent<PlayerController>();
                // The controller is centred 1 up, and this child sits at y 1 with a box 2 high, so
                // the box spans y 0 to 2 from the hero's origin.
                GameObject collider = Obj("PlayerCollider", hero.transform, 0, 1, 0);
                Box(collider, GameTags.PlayerCollider, false, 1, 2);
                collider.AddComponent<PlayerCollision>();
                return hero;
            }));
        }
        Engine.AddScene(GameSceneName.GameMainScene, BuildMainScene);
        // The loading scene holds only GameLoading, whose Start loads the scene named in
        // GamePlayerPrefs.
        Engine.AddScene(GameSceneName.GameLoadingScene, () => Obj<GameLoading>("GameLoading", null));
        Engine.AddScene(GameSceneName.GameLevelSelectScene, BuildLevelSelectScene);
        // Every name in GameLevelNames gets the same builder, so each level scene has the layout
        // that BuildLevel makes.
        foreach (string level in TheGame.Instance.GameLevelNames)
        {
            Engine.AddScene(level, BuildLevel);
        }
    }

    static void BuildMainScene()
    {
        // The four prefabs from Build are handed to InitGlobalObject here. No other scene builder
        // receives them.
        InitGlobalObject init = Obj<InitGlobalObject>("InitGlobalObject", null);
        init.CrossPlatformPrefab = crossPlatform;
        init.CrossAdsPrefab = crossAds;
        init.LeanLocalizationPrefab = localization;
        init.soundManagerPrefab = soundManager;

        Transform canvas = Obj("Canvas", null).transform;
        // The main dialog is the only one built active; the shop and hero select dialogs start
        // inactive. Each of those two holds main's object, and main gets theirs only after both
        // exist, at the end of this method.
        GameMainUI main = Obj<GameMainUI>("MainDialog", canvas);
        main.titleGame = Obj("Title", main.transform, 1104, 1500);
        main.btPlay = Obj("PlayButton", main.transform, 1104, 500);
        // The play button and the settings panel start at zero scale, so they show nothing until
        // something scales them up.
        main.btPlay.transform.localScale = Vector3.zero;
        main.btSetting = Obj("SettingButton", main.transform, -300, 150);
        main.btHero = Obj("HeroButton", main.transform, 2500, 700);
        main.btStore = Obj("StoreButton", main.transform, 2500, 400);
        main.mainDialogSettingButtonPanel = Obj("SettingPanel", main.transform, 113, 300);
        main.mainDialogSettingButtonPanel.transform.localScale = Vector3.zero;
        main.btSound = Obj<Button>("SoundButton", main.mainDialogSettingButtonPanel.transform, 0, 0);
        main.btSound.gameObject.AddComponent<Image>();
        main.btMusic = Obj<Button>("MusicButton", main.mainDialogSettingButtonPanel.transform, 0, 150);
        main.btMusic.gameObject.AddComponent<Image>();

        GameShopUI shop = Obj<GameShopUI>("ShopDialog", canvas, active: false);
        shop.GameMainDialog = main.gameObject;
        shop.Price200Coin = Obj<Text>("Price200Coin", shop.transform, 400, 600);
        shop.Price500Coin = Obj<Text>("Price500Coin", shop.transform, 900, 600);
        shop.Price1100Coin = Obj<Text>("Price1100Coin", shop.transform, 1400, 600);
        shop.PriceDoubleCoin = Obj<Text>("PriceDoubleCoin", shop.transform, 1900, 600);
        shop.CoinText = Obj<TextMeshProUGUI>("CoinText", shop.transform, 1900, 1150);

        GameHeroSelectUI heroes = Obj<GameHeroSelectUI>("HeroSelectDialog", canvas, active: false);
        heroes.GameMainDialog = main.gameObject;
        heroes.ShopDialog = shop.gameObject;
        heroes.CoinText = Obj<TextMeshProUGUI>("CoinText", heroes.transform, 1900, 1150);
        // Starts inactive under the hero dialog. The level select screen builds its own with the
        // same name and position.
        heroes.CoinNoEnoughDialog = Obj("CoinNoEnoughDialog", heroes.transform, 1104, 621, active: false);
        ScrollRect scroll = Obj<ScrollRect>("ScrollView", heroes.transform);
        // Made with a RectTransform from the start because the as cast would give null for a plain
        // Transform. The result is the path ScrollView/Viewport/Content.
        scroll.content = new GameObject("Content", typeof(RectTransform)).transform as RectTransform;
        scroll.content.SetParent(Obj("Viewport", scroll.transform).transform, false);
        scroll.content.rect = new Rect(2400, 600);
        // Hero buttons are 400 apart from x 200: hero 0 at 200, hero 1 at 600, hero 2 at 1000.
        // Only hero 0 keeps its own colour and has no LockButton. Every other hero is greyed to
        // half brightness and gets a LockButton at the PlayButton's spot.
        for (int i = 0; i < GameData.HeroCount; i++)
        {
            Image hero = Obj<Image>("Hero" + i + "Button", scroll.content, 200 + 400 * i, 0);
            hero.color = i == 0 ? hero.color : new Color(0.5f, 0.5f, 0.5f, 1);
            Obj("PlayButton", hero.transform, 0, -200);
            Obj("SelectedBorder", hero.transform);
            if (i > 0)
            {
                Obj("LockButton", hero.transform, 0, -200);
            }
        }

        main.GameShopDialog = shop.gameObject;
        main.HeroSelectDialog = heroes.gameObject;
    }

    static void BuildLevelSelectScene()
    {
        // Tagged MainCamera so that Camera.main can find it.
        Obj<Camera>("Main Camera", null, 0, 0, -10).tag = "MainCamera";
        Transform canvas = Obj("Canvas", null).transform;
        GameObject view = Obj("ChapterScrollView", canvas, 1104, 621);
        view.AddComponent<ScrollRect>();
        view.AddComponent<ScrollLevelSelectScene>();
        Transform content = Obj("Content", Obj("Viewport", view.transform).transform).transform;
        // Chapter pages are 2208 apart in x (Chapter1 at 0, Chapter2 at 2208). Level cards inside
        // a page are 500 apart from -750: Level0 at -750, Level1 at -250, Level2 at 250. Chapter
        // names count from 1, level names from 0 in each chapter.
        for (int chapter = 0; chapter < GameData.ChapterCount; chapter++)
        {
            Transform page = Obj("Chapter" + (chapter + 1), content, 2208 * chapter).transform;
            for (int level = 0; level < GameData.ChapterPerLevelCount; level++)
            {
                Transform item = Obj("Level" + level, page, -750 + 500 * level).transform;
                Obj<TextMeshProUGUI>("ProgessText", item, 0, -150);
                // Every card except chapter 0, level 0 gets a MaskImage, so only the very first
                // level starts without one.
                if (chapter + level > 0)
                {
                    Obj<Image>("MaskImage", item);
                }
            }
        }
        Obj("NextChapterButton", view.transform, 1000, 0);
        Obj("PrevChapterButton", view.transform, -1000, 0);
        Transform indicator = Obj("Indicator", view.transform, 0, -550).transform;
        Obj<Toggle>("Toggle_0", indicator, -50);
        Obj<Toggle>("Toggle_1", indicator, 50);

        GameLevelSelectUI select = Obj<GameLevelSelectUI>("LevelSelectUI", canvas);
        select.CoinText = Obj<TextMeshProUGUI>("CoinText", select.transform, 1900, 1150);
        select.CoinNoEnoughDialog = Obj("CoinNoEnoughDialog", select.transform, 1104, 621, active: false);

        GameObject garden = Obj<SceneSelect>(GameSceneName.Garden, null).gameObject;
        Box(garden, GameTags.Untagged, false, 2, 2);
    }

    /// <summary>
    /// Shared by the over, continue and complete dialogs, which need a script component. The pause
    /// and rate dialogs use the same position and inactive state but are made directly with Obj.
    /// </summary>
    static T Dialog<T>(string name, Transform canvas) where T : Component
    {
        return Obj<T>(name, canvas, 1104, 621, active: false);
    }

    static void BuildLevel()
    {
        // CameraFollow keeps the camera's own y and z, so the camera stays at height 4 and z -10
        // while its x becomes the target's x plus 6. No target is set here, and until one is
        // assigned CameraFollow leaves the camera where it is. Camera.main on the next line finds
        // this camera through the tag.
        Obj<Camera>("Main Camera", null, 0, 4, -10).tag = "MainCamera";
        Camera.main.gameObject.AddComponent<CameraFollow>().offsetX = 6;

        GameLogic logic = Obj<GameLogic>("GameLogic", null);
        Transform canvas = Obj("Canvas", null).transform;
        logic.gameProgress = Obj<Text>("Progress", canvas, 0, 12);
        logic.gameTimes = Obj<Text>("Time", canvas, 10, 12);
        logic.gameCoins = Obj<Text>("Coins", canvas, 20, 12);
        logic.gamePauseDialog = Obj("GamePauseDialog", canvas, 1104, 621, active: false);
        logic.gameRateDialog = Obj("GameRateDialog", canvas, 1104, 621, active: false);

        GameOverUI over = Dialog<GameOverUI>("GameOverDialog", canvas);
        over.gameProgressText = Obj<TextMeshProUGUI>("Progress", over.transform, 0, 200);
        over.bestProgressText = Obj<TextMeshProUGUI>("Best", over.transform, 0, 100);
        over.gameTimeText = Obj<TextMeshProUGUI>("Time", over.transform, 0, 0);
        over.gamePlayCountText = Obj<TextMeshProUGUI>("PlayCount", over.transform, 0, -100);
        over.coinCountText = Obj<TextMeshProUGUI>("Coins", over.transform, 600, 400);
        over.coinTransform = over.coinCountText.transform;
        over.videoImage = Obj("VideoButton", over.transform, 300, -300);
        over.videoTransform = over.videoImage.transform;
        over.giftCountDown = Obj<TextMeshProUGUI>("GiftCountDown", over.transform, -300, -300);
        over.countDownTransform = over.giftCountDown.transform;
        // The over and complete dialogs each get their own copy of the coin effect as a child,
        // inactive like the prefab.
        over.GetCoinsEffect = CoinsFly(over.transform);
        logic.gameOverDialog = over.gameObject;

        GameContinueUI resume = Dialog<GameContinueUI>("GameContinueDialog", canvas);
        resume.coinImage = Obj("CoinButton", resume.transform, -200, 0);
        resume.videoImage = Obj("VideoButton", resume.transform, 200, 0);
        resume.continueTip = Obj("ContinueTip", resume.transform);
        logic.gameContinueDialog = resume.gameObject;

        GameCompleteUI complete = Dialog<GameCompleteUI>("GameCompleteDialog", canvas);
        complete.gameTimeText = Obj<TextMeshProUGUI>("Time", complete.transform, 0, 200);
        complete.gameBestTimeText = Obj<TextMeshProUGUI>("BestTime", complete.transform, 0, 100);
        complete.gamePlayCountText = Obj<TextMeshProUGUI>("PlayCount", complete.transform, 0, 0);
        complete.coinCountText = Obj<TextMeshProUGUI>("Coins", complete.transform, 600, 400);
        complete.coinTransform = complete.coinCountText.transform;
        complete.videoImage = Obj("VideoButton", complete.transform, 300, -300);
        complete.giftCountDown = Obj<TextMeshProUGUI>("GiftCountDown", complete.transform, -300, -300);
        complete.GetCoinsEffect = CoinsFly(complete.transform);
        logic.gameCompleteDialog = complete.gameObject;

        // The guide script sits on its own root object while its text is on the canvas. Hiding the
        // text when the guide ends therefore leaves the script running.
        Obj<GameGuide>("Guide", null).guideText = Obj<Text>("GuideText", canvas, 0, 8);

        // The hero's path: two obstacles that rise while a finger is down, a save point between them,
        // and the end point.
        foreach (float x in new[] { 10f, 30f })
        {
            // Each obstacle is a solid 2 by 2 box at y 1, so it covers y 0 to 2, the same span as
            // the hero's PlayerCollider.
            GameObject stuff = Obj("Stuff", null, x, 1);
            Box(stuff, GameTags.Stuff, false, 2, 2);
            TouchMove rise = stuff.AddComponent<TouchMove>();
            rise.moveDistance = new Vector3(0, 6, 0);
            rise.speedTime = 0.2f;
        }
        // The save point at x 20 and the end point at x 60 are triggers 1 wide and 4 high centred
        // at y 1, so each spans y -1 to 3.
        Box(Obj("SavePoint", null, 20, 1), GameTags.SavePoint, true, 1, 4);
        GameObject end = Obj("EndPoint", null, 60, 1);
        Box(end, GameTags.EndPoint, true, 1, 4);
        LoopMove bob = end.AddComponent<LoopMove>();
        bob.moveDistance = new Vector3(0, 0.5f, 0);
        bob.speedTime = 1;

        // One object for each level script, behind the path (z > 0) unless the hero must touch it.
        Transform objects = Obj<ObjectsManager>("ObjectsManager", null).transform;
        // The coin group sits at x 15 under ObjectsManager at the origin. The three coins at local
        // x -10, 0 and 10 therefore land at world x 5, 15 and 25, all at y 1.
        Transform coins = Obj<RotateCoins>("Coins", objects, 15).transform;
        foreach (float x in new[] { -10f, 0f, 10f })
        {
            Box(Obj("Coin", coins, x, 1), GameTags.Coin, true, 1, 1);
        }
        LoopMove platform = Obj<LoopMove>("Platform", objects, 5, -2, 3);
        platform.moveDistance = new Vector3(0, 1, 0);
        platform.speedTime = 1;
        LoopMoveXYZ bird = Obj<LoopMoveXYZ>("Bird", objects, 8, 6, 3);
        bird.moveDistance = new Vector3(2, 1, 0);
        bird.speedTimeX = bird.speedTimeY = 1;
        LoopRotate fan = Obj<LoopRotate>("Fan", objects, 12, 5, 3);
        fan.startAngles = new Vector3(0, 0, -90);
        fan.backAngles = new Vector3(0, 0, 90);
        fan.speedTime = 0.5f;
        RotateForevery wheel = Obj<RotateForevery>("Wheel", objects, 14, 5, 3);
        wheel.angles = new Vector3(0, 0, 360);
        wheel.speedTime = 2;
        TouchRotate lever = Obj<TouchRotate>("Lever", objects, 16, 5, 3);
        lever.rotateAngels = new Vector3(0, 0, 45);
        lever.speedTime = 0.2f;
        // The rock starts at y 1, and 1 plus the -10 of moveDistance gives -9, the y of the Water
        // box placed under it. That box spans x 0 to 6.
        GameObject rock = Obj("Rock", objects, 3, 1);
        Box(rock, GameTags.Untagged, false, 1, 1);
        FallDown fall = rock.AddComponent<FallDown>();
        fall.moveDistance = new Vector3(0, -10, 0);
        fall.speedTime = 0.5f;
        fall.delayTime = 0.2f;
        GameObject water = Obj("Water", objects, 3, -9);
        Box(water, GameTags.Untagged, true, 6, 2, 2);
        water.AddComponent<WaterSplashEffect>().waterSplashParticles = splash;
        CannonFire cannon = Obj<CannonFire>("Cannon", objects, 20, 3, 5);
        Obj<Animator>("Stuff_cannon", cannon.transform);
        Obj("Stuff_ball", cannon.transform);
        cannon.perFireTime = 0.5f;
        cannon.roundWaitTime = 2;
        cannon.shellDistance = 20;
        cannon.shellSpeedTime = 1;
        ObjectsSpawn road = Obj<ObjectsSpawn>("Road", objects, 25, 0, 5);
        road.carPrefabs = new[] { car };
        road.animalAnimationSpeeds = new[] { 1.5f };
        road.waitTime = 1;
        road.carMoveDistance = 20;
        road.carSpeedTime = 2;
        LoopAnimalMove dog = Obj<LoopAnimalMove>("Dog", objects, 6, 0, 4);
        dog.gameObject.AddComponent<Animator>();
        dog.moveDistance = new Vector3(3, 0, 0);
        dog.speedTime = 1;
        dog.delayTime = 0.5f;
        AnimalBehaviru cat = Obj<AnimalBehaviru>("Cat", objects, 10, 0, 4);
        cat.gameObject.AddComponent<Animator>();
        cat.positions = new[] { new StayPosition { position = new Vector3(12, 0, 4), moveToTime = 1, stayTime = 1 }, new StayPosition { position = new Vector3(14, 0, 4), moveToTime = 1, stayTime = 1 } };
        Obj<SoundBehaviour>("BirdSong", objects, 10, 5, 5).soundDetail = new SoundDetail { waitTime = 3, delayTime = 1 };
        Obj<SettingCameraByScene>("Sky", objects, 0, 10, 20);
    }

    static GameObject CoinsFly(Transform dialog)
    {
        // Instantiate gives the copy a (Clone) suffix, so the prefab's name is put back and the
        // copy is still called CoinsFlyEffect.
        GameObject effect = UnityEngine.Object.Instantiate(coinsFly, dialog);
        effect.name = coinsFly.name;
        return effect;
    }
}
