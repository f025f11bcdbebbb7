// The engine's part: builds each scene's objects in code, as its scene file would, with blank
// placeholders for the art, and sets the serialized fields as the engine's loader does.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    public const float Step = 0.1f;
    static readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();

    static Scenes()
    {
        Engine.sceneBuilder = Build;
        Engine.buildScenes = new[] { "Loading", "MainMenu", "Level_Menu", "Gameplay1", "Gameplay2" };
    }

    // Loads the scene and runs its first frame.
    public static void Open(string scene)
    {
        SceneManager.LoadScene(scene);
        Run(2 * Step);
    }

    public static void Run(float seconds)
    {
        for (int i = 0; i < (int)System.Math.Round(seconds / Step); i++) Engine.Frame(Step);
    }

    // Runs frames until the scene is loaded, for at most the given seconds.
    public static bool Await(string scene, float seconds = 20)
    {
        for (float t = 0; t < seconds && SceneManager.GetActiveScene().name != scene; t += Step) Engine.Frame(Step);
        return SceneManager.GetActiveScene().name == scene;
    }

    public static GameObject Get(string name) => named[name];

    static GameObject Make(string name, GameObject parent = null, bool active = true, float x = 0, float z = 0)
    {
        var o = new GameObject(name);
        o.transform.SetParent(parent?.transform);
        o.transform.position = new Vector3(x, 0, z);
        o.SetActive(active);
        return named[name] = o;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component =>
        Make(name, parent, active).AddComponent<T>();

    static Image Bar(string name, GameObject parent = null, bool active = true)
    {
        Image bar = Add<Image>(name, parent, active);
        bar.fillAmount = 0;
        return bar;
    }

    // A private [SerializeField], as the engine's loader sets it.
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    static void Loader<T>(GameObject parent = null, bool active = true) where T : Component =>
        Set(Add<T>(typeof(T).Name, parent, active), "_loadingImage", Bar("LoadingBar", parent));

    static void Build(string scene)
    {
        named.Clear();
        switch (scene)
        {
            case "Loading": Loader<LoadMenu>(); break;
            case "LoadingLevelMenu": Loader<LoadManager>(); break;
            case "LoadingGameplay1": Loader<LoadGameplay1>(); break;
            case "LoadingSaved": Loader<LoadGame>(); break;
            case "LoadingBattle": Loader<CarsBattleRoyal.LoadGameScene>(); break;
            case "MainMenu": MainMenu(); break;
            case "Level_Menu": LevelMenu(); break;
            case "Gameplay1": case "Gameplay2": Gameplay(); break;
        }
    }

    static void Sound()
    {
        SoundManager sound = Add<SoundManager>("Sound");
        sound.gameObject.AddComponent<AudioSource>();
        sound.clips = new[] { new AudioClip { name = "button" } };
    }

    static AppodealUniversal Rewards(GameObject gameLoad2)
    {
        AppodealUniversal rewards = Add<AppodealUniversal>("Rewards");
        rewards.ImageBlocked = Make("Level2Lock");
        rewards.GameLoad2 = gameLoad2;
        rewards.TextCounts = Add<Text>("VideoCount");
        return rewards;
    }

    static void MainMenu()
    {
        Sound();
        MenuScript menu = Add<MenuScript>("Menu");
        menu.currentCoins = Add<Text>("Coins");
        menu.removeAdsBtn = Make("RemoveAds");
        menu.loadingScreen = Make("LoadingScreen", active: false);
        menu.exitDialogue = Make("ExitDialogue", active: false);
        menu.mainMenuObejcts = new[] { Make("MainPanel") };
        GameObject panel = Make("SelectionPanel", active: false);
        menu.playerSelectionObjects = new[] { panel };
        menu.players = new[] { Make("MenuCar1", active: false), Make("MenuCar2", active: false), Make("MenuCar3", active: false) };

        Shop shop = Add<Shop>("CoinShop");
        shop.currentConisText = Add<Text>("ShopCoins");
        shop.NotEnoughCoinDlg = Make("NotEnoughCoins", active: false);
        shop.restorePurchase = Make("RestorePurchase");

        PlayerSelection selection = Add<PlayerSelection>("VehicleShop", panel);
        selection.leftBtn = Make("Left", panel);
        selection.rightBtn = Make("Right", panel);
        selection.Players = new[] { Make("Vehicle1", panel), Make("Vehicle2", panel, false), Make("Vehicle3", panel, false) };
        selection.Properties = new[] { Make("Properties1", panel), Make("Properties2", panel, false), Make("Properties3", panel, false) };
        selection.prices = new[] { 0, 300, 800 };
        selection.SelectBtn = Make("Select", panel);
        selection.buyButton = Make("Buy", panel);
        selection.NotEnoughCoinDlg = shop.NotEnoughCoinDlg;
        selection.buyText = Add<Text>("Price", panel);
        selection.coinsText = Add<Text>("ShopPanelCoins", panel);
        selection.ButtonReward = Make("VideoForVehicle", panel, false);

        Rewards(Make("GameLoad2", active: false)).playerSelection = selection;
    }

    static void LevelMenu()
    {
        Sound();
        Add<AdsScript>("Ads");
        LevelSelection levels = Add<LevelSelection>("Levels");
        levels.loading = Make("LoadingScreen", active: false);
        levels.levels = new[] { Make("Level1"), Make("Level2", active: false) };
        GameObject gameLoad2 = Make("GameLoad2", active: false);
        Loader<LoadGameplay2>(gameLoad2);
        Rewards(gameLoad2);
    }

    static GameObject Point(string name, PassengerHandler.ParkingPoint kind, GameObject prefabs, GameObject passenger)
    {
        GameObject point = Make(name, prefabs);
        point.tag = "destination";
        point.AddComponent<BoxCollider>().size = new Vector3(6, 4, 6);
        point.AddComponent<bl_MiniMapItem>();
        Make("PointingArrow", point);
        Make("parkingReference", point);
        PassengerHandler handler = point.AddComponent<PassengerHandler>();
        handler.parkingPoint = kind;
        handler.passengers = new[] { passenger };
        handler.passengerPoint = Make("PassengerPoint", point, x: 4);
        handler.actionCamera = Make("ActionCamera", point, false);
        return point;
    }

    static void Gameplay()
    {
        GameObject prefabs = Make("Prefabs", active: false);
        var cars = new GameObject[3];
        for (int i = 0; i < cars.Length; i++)
        {
            cars[i] = Make("Car" + (i + 1), prefabs);
            cars[i].AddComponent<Rigidbody>();
            cars[i].AddComponent<RCC_CarControllerV3>();
            VehiclePlay car = cars[i].AddComponent<VehiclePlay>();
            car.passengerSitPoint = Make("SitPoint", cars[i], x: 1);
            car.passengerAlignPoint = Make("AlignPoint", cars[i], x: 2);
        }
        GameObject passenger = Make("Passenger1", prefabs);
        passenger.AddComponent<NavMeshAgent>().speed = 2;
        passenger.AddComponent<NavMeshMovement>();
        PassengerProperty property = passenger.AddComponent<PassengerProperty>();
        property.reward = 200;
        property.timeToDrop = 60;

        ObjectPooler pooler = Add<ObjectPooler>("Pooler");
        pooler.pools = new List<ObjectPooler.Pool>();
        foreach (GameObject prefab in new[] { Point("PickUpPoint", PassengerHandler.ParkingPoint.pickPoint, prefabs, passenger),
            Point("DropPoint", PassengerHandler.ParkingPoint.dropPoint, prefabs, passenger), passenger })
            pooler.pools.Add(new ObjectPooler.Pool { tag = prefab.name, prefab = prefab, size = 1 });

        PlayerSpawner spawner = Add<PlayerSpawner>("PlayerSpawner");
        spawner.players = cars;
        spawner.spawnReferencePoint = Make("SpawnPoint", x: 5, z: 5);

        RandomPointSelection points = Add<RandomPointSelection>("Destinations");
        points.randomPoints = new[] { Make("Point1", z: 50), Make("Point2", x: 50), Make("Point3", z: -50), Make("Point4", x: -50) };
        points.minSpawnDistance = 30;

        Add<GamePlay>("HUD").parkingProgress = Bar("ParkingBar", active: false);
        GameState state = Add<GameState>("GameState");
        state.mainCamera = Make("MainCamera");
        state.levelCompletePanel = Make("LevelComplete", active: false);
        state.gameOverPanel = Make("GameOver", active: false);
        DelaySceneLoader home = Add<DelaySceneLoader>("Home", state.levelCompletePanel, false);
        home.delay = 1;
        Set(home, "sceneName", "MainMenu");
        Add<CountDownTime>("CountDown");
        Add<Timer>("Timer").timerText = new[] { Add<Text>("TimeText") };
        Add<GamePoints>("GamePoints");
        Add<LookAt>("GuideArrow");
        Add<LoadTutorial>("Tutorial").OB_Canvas_Tutorial = Make("TutorialCanvas", active: false);

        GetVariables gauges = Add<GetVariables>("Gauges");
        gauges.Fuel = gauges.HP = 100;
        gauges.SpeedMinusFuel = 1;
        gauges.ImageFuel = Bar("FuelGauge");
        gauges.ImageDamage = Bar("DamageGauge");
        gauges.ButStart = Make("EngineStart", active: false);
        gauges.ButStop = Make("EngineStop");
        gauges.deductCoin = Add<Animation>("DeductCoin");
        gauges.coinBarText = new[] { Add<Text>("CoinBar") };
        gauges.ImageZapravka = Make("FuelStation");
        gauges.ImageRemont = Make("Garage");
        gauges.WindowRewardRemont = Make("RepairWindow", active: false);
        gauges.WindowRewardFuel = Make("FuelWindow", active: false);
        gauges.carState = Add<CarState>("Signals");
        gauges.carState.OBProecLeft = Make("LeftSignal", gauges.carState.gameObject, false);
        gauges.carState.ObProjectRight = Make("RightSignal", gauges.carState.gameObject, false);
    }
}
