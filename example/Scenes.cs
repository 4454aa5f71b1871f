// The host's scenes: each builder stands in for an engine scene with just the objects, components
// and serialized fields that its scripts need; art is left blank.
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Scenes
{
    /// <summary>
    /// These scene names have no entry in Constants and are registered alongside the menu and the
    /// level.
    /// </summary>
    public const string CheatMenu = "Menu_Cheat";
    public const string AssetExamples = "AssetExamples";
    /// <summary>
    /// This one product id is shared by the catalog entry, the menu's Purchaser and the menu's
    /// price label.
    /// </summary>
    public const string ProductId = "coins_1000";

    public static void Register()
    {
        Engine.RegisterScene(Constants.menuUpgrade, BuildMenu);
        Engine.RegisterScene(Constants.levelEarth, BuildLevel);
        Engine.RegisterScene(CheatMenu, BuildCheatMenu);
        Engine.RegisterScene(AssetExamples, BuildAssetExamples);
        // Gives the product a price string in the purchasing catalog, keyed by its id.
        UnityPurchasing.catalog[ProductId] = "0,99 €";
    }

    /// <summary>
    /// With ui set, the object gets a RectTransform from the start, which the cast in Dialog relies
    /// on. Position is world position, so x and y are world coordinates even under a parent.
    /// Activity is set last, so an object made with active false receives its components while
    /// already inactive.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged", bool active = true, bool ui = false)
    {
        var go = new GameObject(name, ui ? new[] { typeof(RectTransform) } : new Type[0]) { tag = tag };
        go.transform.SetParent(parent);
        go.transform.position = new Vector3(x, y);
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, string text, Transform parent = null, bool active = true)
    {
        Text label = Make(name, parent, active: active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Returns the new component so the Set chains can follow. The names those chains pass match
    /// private serialized fields, such as AudioManager's sounds or Purchaser's productIds.
    /// </summary>
    static T Add<T>(this GameObject go) where T : Component => go.AddComponent<T>();

    /// <summary>
    /// A dialog starts hidden, and the cast holds because ui: true gave it a RectTransform.
    /// </summary>
    static RectTransform Dialog(string name)
    {
        GameObject dialog = Make(name, active: false, ui: true);
        dialog.Add<Image>();
        return (RectTransform)dialog.transform;
    }

    /// <summary>
    /// The name must match a string that scripts pass to AudioManager.PlaySound, such as
    /// "Thruster"; AudioManager only logs a warning for a name it lacks.
    /// </summary>
    static Sound Clip(string name, bool loop = false) => new Sound { name = name, loop = loop };

    /// <summary>
    /// Menu and level both need these two objects. AudioManager makes one AudioSource child per
    /// sound in its Awake, and its PlaySound reads the sound setting from DataStorage.
    /// </summary>
    static void Common(params Sound[] sounds)
    {
        Make("DataStorage").Add<DataStorage>();
        Make("AudioManager").Add<AudioManager>().Set("sounds", sounds);
    }

    static void BuildMenu()
    {
        Common(Clip("ButtonPress"));
        RectTransform inApp = Dialog("InAppDialog");
        RectTransform settings = Dialog("SettingsDialog");
        RectTransform info = Dialog("InfoDialog");
        info.gameObject.Add<InfoDialog>();
        // The info dialog is both in the dialogs list and in the infoDialog field, and its message
        // label is its own child.
        Make("MenuManager").Add<MenuManager>()
            .Set("dialogs", new[] { inApp, settings, info }).Set("infoDialog", info).Set("infoDialogMsg", Label("InfoDialogText", "", info.transform));
        Make("HeaderManager").Add<HeaderManager>().Set("inAppDialog", inApp).Set("settingsDialog", settings);
        // The shuttle image starts inactive and is the only entry in the rockets array.
        GameObject shuttle = Make("SpaceShuttle", active: false);
        shuttle.Add<Image>();
        Make("UpgradeRocket").Add<LoadPlayerToUpgradeMenu>().Set("rockets", new[] { shuttle });
        Label("Coins", "0").gameObject.Add<LoadGoldValue>();
        // An empty sprite array, since no rocket art is given.
        Make("RocketImage").Add<Image>().gameObject.Add<LoadRocketImage>().Set("rocketSprites", new Sprite[0]);
        // Purchaser.Awake registers these ids with the store; the tag lets other objects find the
        // purchaser.
        Make("Purchaser", tag: "purchaser").Add<Purchaser>().Set("productIds", new[] { ProductId });
        Label("Price", "").gameObject.Add<LoadPirce>().Set("productid", ProductId);
        Make("PlayService", tag: "PlayService").Add<PlayService>();
        // The rewarded-coins button starts inactive. CheckRewarded receives it together with the
        // AdMobService added to the same object.
        GameObject rewardedCoins = Make("RewardedCoinsButton", active: false);
        rewardedCoins.Add<Image>();
        GameObject ads = Make("AdMobService");
        ads.Add<CheckRewarded>().Set("ad", ads.Add<AdMobService>()).Set("rewVideoBtn", rewardedCoins);
        Label("StartLabel", "START").gameObject.Add<LoadText>();
        Label("SettingsLabel", "SETTINGS").gameObject.Add<LoadText>();
        Text deviceId = Label("DeviceID", "");
        // LoadDeviceID is pointed at the label it sits on.
        deviceId.gameObject.Add<LoadDeviceID>().tx = deviceId;
    }

    static void BuildLevel()
    {
        // The four thruster sounds loop, so RocketCharacter2D can request them on every physics
        // step: AudioManager skips a looping sound that is still playing.
        Common(Clip("Thruster", true), Clip("SideThruster", true), Clip("StopThruster", true), Clip("BoosterThruster", true),
            Clip("Explosion"), Clip("ItemPick"), Clip("Spawn"), Clip("ButtonPress"));
        Make("PlayService", tag: "PlayService").Add<PlayService>();

        Transform explosion = Effect("ExplosionEffect");
        Transform pickUp = Effect("PickUpEffect");

        // the rocket
        GameObject rocket = Make("Rocket", y: 3, tag: "Player");
        // Each call makes one particle-system child of the rocket and wraps it in a one-element
        // array. The side thrusters take the first element of two calls, left then right.
        Func<string, ParticleSystem[]> particles = name => new[] { Make(name, rocket.transform, 0, 1).Add<ParticleSystem>() };
        Image boosterButton = Make("BoosterButton", tag: "BoosterButton").Add<Image>();
        boosterButton.enabled = false;
        rocket.Add<Player>().Set("ExplosionEffect", explosion)
            .Set("thrusterParticles", particles("ThrusterParticles")).Set("boosterParticles", particles("BoosterParticles"))
            .Set("stopThrusterParticle", particles("StopThrusterParticles"))
            .Set("sideThrusterParticle", new[] { particles("LeftSideParticles")[0], particles("RightSideParticles")[0] })
            .Set("boosterButton", boosterButton);
        // Player, RocketCharacter2D and Rocket2DUserControl are added in this order, each one
        // after the component named by the next one's RequireComponent.
        rocket.Add<RocketCharacter2D>();
        rocket.Add<Rocket2DUserControl>();
        // With mass 100, SpaceShuttle's level-0 thrust of 6500 gives 65 units/s² upward, about 55
        // after Unity's default gravity of 9.81, until the top speed caps it.
        rocket.Add<Rigidbody2D>().mass = 100;
        rocket.Add<BoxCollider2D>().size = new Vector2(1.5f, 4);
        rocket.Add<SpriteRenderer>();
        // A trigger circle parented to the rocket, so it moves with it, for ItemPuller.
        GameObject puller = Make("ItemPuller", rocket.transform, 0, 3);
        puller.Add<CircleCollider2D>().isTrigger = true;
        puller.Add<ItemPuller>();

        // The rocket's 4-high box, centred at y 3, has its bottom at 1, which is half a unit above
        // this 1-high pad's top at 0.5. The pad is static and its MoveObstacle is told not to
        // move.
        GameObject pad = Make("LaunchPad", y: 0, tag: "launchpad");
        pad.Add<MoveObstacle>().moving = false;
        pad.Add<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        pad.Add<BoxCollider2D>().size = new Vector2(10, 1);
        pad.Add<SpriteRenderer>();

        // the camera: the holder follows the rocket, the camera in it shakes
        GameObject holder = Make("CameraHolder", y: 30);
        // Tagged MainCamera so that Camera.main, and with it Program.Show, finds it. Shaking moves
        // the camera's own transform and following moves the holder's, so the two don't overwrite
        // each other.
        GameObject cameraObject = Make("Camera", holder.transform, 0, 30, "MainCamera");
        Camera camera = cameraObject.Add<Camera>();
        CameraShake shake = cameraObject.Add<CameraShake>();
        holder.Add<FollowCamera>().Set("mainCam", camera);

        // the flight display
        GameObject info = Make("PlayerInfoUI", tag: "PlayerInfoUI");
        Image bar = Make("MultiplierBar", info.transform).Add<Image>();
        // The LandCountDown, AddCoins and Log labels start inactive, and the other labels show
        // from the start.
        info.Add<PlayerInfoUI>().Set("tv_velocity", Label("Velocity", "", info.transform)).Set("tv_multi", Label("Multiplier", "", info.transform))
            .Set("img_multi", bar).Set("img_multibg", Make("MultiplierBarBackground", info.transform).Add<Image>())
            .Set("tv_distance", Label("Distance", "0", info.transform)).Set("tv_landCountDown", Label("LandCountDown", "", info.transform, false))
            .Set("tv_coins", Label("Coins", "0", info.transform)).Set("tv_addcoins", Label("AddCoins", "", info.transform, false))
            .Set("tv_highscore", Label("HighScore", "0", info.transform)).Set("tv_log", Label("Log", "", info.transform, false));
        Label("HighScoreLabel", "HIGHSCORE", info.transform).gameObject.Add<LoadText>();

        // the game-over screen
        GameObject gameOver = Make("GameOverUI", active: false);
        // Children of the inactive game-over object stay hidden until that object is activated.
        GameObject revive = Make("ReviveButton", gameOver.transform);
        revive.Add<Image>();
        GameObject rewardedRevive = Make("RewardedReviveButton", gameOver.transform, active: false);
        rewardedRevive.Add<Image>();
        gameOver.Add<GameOveUI>().Set("highScore", Label("Score", "", gameOver.transform))
            .Set("allTimehighScore", Label("Best", "", gameOver.transform)).Set("coins", Label("SessionCoins", "", gameOver.transform))
            .Set("revieveButton", revive);

        // the mobile controls
        GameObject controls = Make("MobileControls");
        // Left and Right share the Horizontal axis and Stop uses Vertical; the sign comes from
        // which ButtonHandler method is called. So "click LeftButton SetAxisNegativeState" sets
        // Horizontal to -1, which makes Move push left, and "click StopButton
        // SetAxisNegativeState" fires the stop thruster.
        foreach (var (name, axis) in new[] { ("LeftButton", "Horizontal"), ("RightButton", "Horizontal"), ("StopButton", "Vertical") })
        {
            GameObject button = Make(name, controls.transform, tag: "ControlButton");
            button.Add<Image>();
            button.Add<ButtonHandler>().Name = axis;
        }

        // GameMaster receives the shake, both screens, the controls and the level's one rocket.
        // levelHeight is set directly on the component that the chain returns.
        GameObject gm = Make("GM", tag: "GM");
        gm.Add<GameMaster>().Set("cameraShake", shake).Set("gameOverUI", gameOver).Set("playerInfoUI", info)
            .Set("mobileControl", controls).Set("rockets", new[] { rocket }).levelHeight = 10000;
        // The revive ad's CheckRewarded sits on the game-over object but uses an AdMobService
        // added to GM.
        gameOver.Add<CheckRewarded>().Set("ad", gm.Add<AdMobService>()).Set("rewVideoBtn", rewardedRevive);

        // the level
        Transform[] obstacles = { Obstacle("Asteroid", false, null), Obstacle("Satellite", false, null), Obstacle("Mine", true, explosion) };
        // Three obstacle prefabs, of which only the mine is explosive and carries the explosion
        // effect, are handed over with 150 as minHeight.
        Make("ObjectGenerator").Add<ObjectGenerator>().Set("gameObjects", obstacles).Set("minHeight", 150f);
        // The coin is a trigger on a kinematic body, so it detects pickups without forces moving
        // it.
        GameObject coin = Engine.MakePrefab(Make("Coin"));
        coin.Add<CoinItem>();
        coin.Add<Item>().Set("pickUpParticle", pickUp);
        coin.Add<CircleCollider2D>().isTrigger = true;
        coin.Add<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        coin.Add<SpriteRenderer>();
        Make("CoinSpawner").Add<CoinSpawner>().Set("coinPref", coin.transform);
        // The checkpoint is a trigger strip 10 wide and 1 high, the same width as the launch pad,
        // and it shares the pick-up effect with the coin.
        GameObject checkPoint = Engine.MakePrefab(Make("CheckPoint"));
        checkPoint.Add<CheckPoint>().Set("pickUpParticle", pickUp);
        BoxCollider2D checkPointArea = checkPoint.Add<BoxCollider2D>();
        checkPointArea.size = new Vector2(10, 1);
        checkPointArea.isTrigger = true;
        Make("CheckPoints").Add<CheckPointGeneration>().Set("checkPointPrefab", checkPoint.transform);

        // the scenery
        GameObject sky = Make("Background");
        // The sky-coloured sprite on the background object is handed to its BackgroundSc.
        sky.Add<BackgroundSc>().Set("background", Paint(sky, new Color(0.4f, 0.7f, 1f)));
        Paint(Make("Cloud", x: 10, y: 60), new Color(1, 1, 1)).gameObject.Add<Cloud>();
        // The moon starts inactive with its sprite disabled as well, and PlanetActivater holds it.
        GameObject moon = Make("Moon", active: false);
        Paint(moon, new Color(1, 1, 1)).enabled = false;
        Make("PlanetActivater").Add<PlanetActivater>().Set("toActivate", moon);
        GameObject stars = Make("Stars");
        Paint(stars, new Color(1, 1, 0.8f));
        Make("Space").Add<ActivateByPlayerHeight>().Set("toActivate", new[] { stars });
        // The trees are a child of the Ground object that carries DeactivateByHeight, so
        // deactivating Ground hides them too.
        Paint(Make("Trees", Make("Ground").Add<DeactivateByHeight>().transform), new Color(0.1f, 0.5f, 0.1f));
        // The accelerator field is a 20 by 2 trigger at y 40, above the booster field at y 20.
        GameObject field = Make("AcceleratorField", x: 0, y: 40);
        Paint(field, new Color(0, 1, 0)).gameObject.Add<Beschleunigungsfeld>();
        Trigger(field, 20);
        Trigger(Make("BoosterField", x: 0, y: 20), 20).gameObject.Add<EnableBooster>();
        // Two DoubleClickShift objects, one for each Direction value.
        Make("ShiftLeft").Add<DoubleClickShift>().Set("direction", Direction.LEFT);
        Make("ShiftRight").Add<DoubleClickShift>().Set("direction", Direction.RIGHT);
        // NewLevelAvailable is given the label it sits on.
        Text newLevel = Label("NewLevel", "NEW LEVEL AVAILABLE");
        newLevel.gameObject.Add<NewLevelAvailable>().Set("text", newLevel);
    }

    static Transform Effect(string name)
    {
        // An effect is a prefab holding only a particle system, and callers get its transform.
        GameObject effect = Engine.MakePrefab(Make(name));
        effect.Add<ParticleSystem>();
        return effect.transform;
    }

    static Transform Obstacle(string name, bool explosive, Transform explosion)
    {
        // Each obstacle gets horizontal speed bounds of -3 and 3, a gravity scale of 0 so it stays
        // at its height, and an 8 by 8 box collider.
        GameObject obstacle = Engine.MakePrefab(Make(name));
        MoveObstacle move = obstacle.Add<MoveObstacle>();
        move.explosive = explosive;
        move.ExplosionEffect = explosion;
        move.minMovementSpeedX = -3;
        move.maxMovementSpeedX = 3;
        obstacle.Add<Rigidbody2D>().gravityScale = 0;
        obstacle.Add<BoxCollider2D>().size = new Vector2(8, 8);
        obstacle.Add<SpriteRenderer>();
        return obstacle.transform;
    }

    /// <summary>
    /// Adds a sprite renderer with only a colour and no sprite; Program.Show prints that colour.
    /// </summary>
    static SpriteRenderer Paint(GameObject go, Color color)
    {
        SpriteRenderer sprite = go.Add<SpriteRenderer>();
        sprite.color = color;
        return sprite;
    }

    static BoxCollider2D Trigger(GameObject go, float width)
    {
        // A trigger 2 high and as wide as given.
        BoxCollider2D area = go.Add<BoxCollider2D>();
        area.size = new Vector2(width, 2);
        area.isTrigger = true;
        return area;
    }

    static void BuildCheatMenu()
    {
        // The cheat menu gets DataStorage but no AudioManager.
        Make("DataStorage").Add<DataStorage>();
        Text coins = Label("Coins", "0");
        coins.gameObject.Add<LoadGoldValue>();
        // The toast label is made inside a hidden dialog, and its parent, the dialog itself, goes
        // to toastDialog. CoinsOutput is the LoadGoldValue on the Coins label.
        Make("CheatMenu").Add<CheatMenuManager>().Set("coinsInput", Make("CoinsInput").Add<InputField>())
            .Set("DiamondsInput", Make("DiamondsInput").Add<InputField>()).Set("CoinsOutput", coins.GetComponent<LoadGoldValue>())
            .Set("toastDialog", Label("Toast", "ALL DATA DELETED", Dialog("ToastDialog")).transform.parent);
    }

    static void BuildAssetExamples()
    {
        // The wheel's controller gets acceleration 50 and a renderer on the same object.
        GameObject wheel = Make("Wheel");
        wheel.Add<Rigidbody>();
        wheel.Add<ExampleWheelController>().acceleration = 50;
        wheel.GetComponent<ExampleWheelController>().motionVectorRenderer = wheel.Add<Renderer>();
        Label("Text Package Title", "");
        // GE_UIResponder gets the package title, while the Text Package Title label starts empty.
        Make("UIResponder").Add<GE_UIResponder>().m_PackageTitle = "Rocket Game Assets";
    }
}
