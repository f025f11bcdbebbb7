using System;
using System.Linq;
using AppodealAds.Unity.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test for each thing the player can do, started where the engine or a button starts it, then
// the rules those rest on. Each starts from clean PlayerPrefs and opens its own scene.
public class GameTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so this runs before every test; statics live on
    /// between tests, so every one of them that a test changes is put back here.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Appodeal.shown.Clear();
        MenuScript.isFreeMode = false;
        VehiclePlay.hasPassenger = false;
        LevelSelection.LevelSelect = 0;
        Time.timeScale = 1;
    }

    /// <summary>
    /// Looks only at components on objects active in the hierarchy, so a component under a hidden
    /// panel is not found.
    /// </summary>
    static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    /// <summary>
    /// Read after a load to see which scene the engine ended up in.
    /// </summary>
    static string Scene => SceneManager.GetActiveScene().name;

    static PlayerSelection OpenVehicleShop()
    {
        Scenes.Open("MainMenu");
        Find<MenuScript>().EnablePlayerSelection(true);
        // Gives the newly shown panel a few frames to start before PlayerSelection is looked up.
        Scenes.Run(0.2f);
        return Find<PlayerSelection>();
    }

    // Opens a level and drives into the pick-up point; the passenger boards within the seconds given.
    static VehiclePlay DriveToPickUp(float seconds = 6.5f)
    {
        Scenes.Open("Gameplay1");
        // In these 1.1 s the pick-up point gets its passenger; Destinations checks that
        // spawnedPassenger is null before this wait and set after it.
        Scenes.Run(1.1f);
        VehiclePlay car = Find<VehiclePlay>();
        // Teleports the car onto the current destination instead of driving there; at this point
        // that destination is the pick-up point.
        car.transform.position = Find<RandomPointSelection>().currentSpawnedDestination.transform.position;
        // The 6.5 s default matches ParkingAndPickUp's 1 + 2.5 + 3 s, after which the passenger
        // has boarded.
        Scenes.Run(seconds);
        return car;
    }

    /// <summary>
    /// Re-read on every use because the current destination changes during a run, from PickUpPoint
    /// to DropPoint.
    /// </summary>
    static PassengerHandler Destination => Find<RandomPointSelection>().currentSpawnedDestination.GetComponent<PassengerHandler>();

    [Fact]
    public void MainMenu()
    {
        // Coins are saved before the menu opens, so the coin label shows them from its first
        // frame.
        GameData.SaveCoin(70);
        Scenes.Open("MainMenu");
        MenuScript menu = Find<MenuScript>();
        Assert.Equal(1, GameData.LoadPlayerPrefs(1));
        Assert.Equal("70", menu.currentCoins.text);

        GameData.SaveSelectedPlayerPref(2);
        menu.SetPlayer();
        Assert.True(menu.players[2].activeSelf);

        menu.EnablePlayerSelection(true);
        Assert.True(Scenes.Get("SelectionPanel").activeSelf);
        Assert.False(Scenes.Get("MainPanel").activeSelf);

        // A key press is only seen during a frame, so one Scenes.Step is run before the result is
        // checked; the same pattern follows every Engine.Press.
        Engine.Press(KeyCode.Escape);
        Scenes.Run(Scenes.Step);
        Assert.True(menu.exitDialogue.activeSelf);

        menu.SwitchScene("Level_Menu");
        // The loading screen shows at once, but the scene changes only after the next frame.
        Assert.True(menu.loadingScreen.activeSelf);
        Scenes.Run(Scenes.Step);
        Assert.Equal("Level_Menu", Scene);
    }

    [Fact]
    public void FirstLaunchCountsOnceUntilProgressIsErased()
    {
        Scenes.Open("MainMenu");
        // After key 1 is set to 0 while coins exist, reopening the menu leaves it at 0; after R
        // clears the coins, the next opening sets it back to 1.
        GameData.SavePlayerPref(1, 0);
        GameData.SaveCoin(10);
        Scenes.Open("MainMenu");
        Assert.Equal(0, GameData.LoadPlayerPrefs(1));

        Engine.Press(KeyCode.R);
        Scenes.Run(Scenes.Step);
        Assert.Equal(0, GameData.LoadCoin());
        Scenes.Open("MainMenu");
        Assert.Equal(1, GameData.LoadPlayerPrefs(1));
    }

    [Fact]
    public void RemoveAdsHidesItsButtonAndTheShopInterstitial()
    {
        Scenes.Open("MainMenu");
        MenuScript menu = Find<MenuScript>();
        menu.RemoveAds();
        Scenes.Run(0.2f);
        Assert.False(menu.removeAdsBtn.activeSelf);

        // OpenVehicleShop reopens MainMenu, so the hidden button and the absent interstitial show
        // that the choice outlives a scene load.
        OpenVehicleShop();
        Assert.Empty(Appodeal.shown);
        Assert.False(Find<MenuScript>().removeAdsBtn.activeSelf);
    }

    [Fact]
    public void VehicleShop()
    {
        PlayerSelection shop = OpenVehicleShop();
        // Entering the shop shows exactly one interstitial, as long as ads have not been removed.
        Assert.Equal(new[] { Appodeal.INTERSTITIAL }, Appodeal.shown);
        Assert.False(shop.leftBtn.activeSelf);
        // The text is compared exactly as the game writes it for vehicle 0.
        Assert.Equal("UNCLOCKED", shop.buyText.text);

        // The first step right reaches a locked vehicle priced 300, with a button offering a
        // rewarded video; the second reaches the last one, index 2, which hides the right arrow.
        shop.SelectionBtn("right");
        Assert.True(shop.ButtonReward.activeSelf);
        Assert.Equal("300", shop.buyText.text);
        shop.SelectionBtn("right");
        Scenes.Run(Scenes.Step);
        Assert.False(shop.ButtonReward.activeSelf);
        Assert.False(shop.rightBtn.activeSelf);
        Assert.True(shop.leftBtn.activeSelf);

        GameData.SaveCoin(900);
        shop.BuyButton();
        Assert.Equal(1, GameData.LoadPlayerPrefs(3));
        // Worked numbers: 900 − 100 means vehicle 2 costs 800, and its unlock flag is stored under
        // key 3, one above its carousel index.
        Assert.Equal(100, GameData.LoadCoin());
        Assert.Equal("UNCLOCKED", shop.buyText.text);
        Assert.True(shop.SelectBtn.activeSelf);

        Scenes.Open("Gameplay1");
        // The purchase also selects the vehicle: selected index n spawns Car(n+1), so index 2
        // gives Car3, just as VehicleSpawn gets Car2 from index 1.
        Assert.Equal("Car3(Clone)", Find<VehiclePlay>().name);
    }

    [Fact]
    public void BuyingWithoutEnoughCoinsOpensTheDialogAndSelectsNothing()
    {
        PlayerSelection shop = OpenVehicleShop();
        shop.SelectionBtn("right");
        // One coin short of the 300 price shown for vehicle 1; neither the purchase nor the
        // selection may go through.
        GameData.SaveCoin(299);
        shop.BuyButton();
        shop.SelectButton();
        Assert.True(shop.NotEnoughCoinDlg.activeSelf);
        Assert.Equal(0, GameData.LoadPlayerPrefs(2));
        Assert.Equal(299, GameData.LoadCoin());
        Assert.Equal(0, GameData.LoadSelectedPlayerPrefs());
    }

    [Fact]
    public void CarouselsStopAtBothEnds()
    {
        PlayerSelection shop = OpenVehicleShop();
        // Both carousels clamp their index: left at 0 stays at 0, three steps right stop at the
        // last vehicle (2), and the two levels stop at 1.
        shop.SelectionBtn("left");
        Assert.Equal(0, PlayerSelection.SelectCount);
        Assert.True(shop.Players[0].activeSelf);
        for (int i = 0; i < 3; i++) shop.SelectionBtn("right");
        Assert.Equal(2, PlayerSelection.SelectCount);
        Assert.True(shop.Players[2].activeSelf);

        Scenes.Open("Level_Menu");
        LevelSelection levels = Find<LevelSelection>();
        levels.SelectionBtn("left");
        Assert.Equal(0, LevelSelection.LevelSelect);
        levels.SelectionBtn("right");
        levels.SelectionBtn("right");
        Assert.Equal(1, LevelSelection.LevelSelect);
        Assert.True(levels.levels[1].activeSelf);
        Assert.False(levels.levels[0].activeSelf);
    }

    [Fact]
    public void RewardedVideos()
    {
        Scenes.Open("MainMenu");
        AppodealUniversal rewards = Find<AppodealUniversal>();
        // Starting from the cleared 0 coins, reward 1 adds 250, and reward 2 unlocks vehicle 1
        // under key 2, switching its shop buttons.
        rewards.OnGoReward(1);
        Assert.Equal(250, GameData.LoadCoin());
        rewards.OnGoReward(2);
        Assert.Equal(1, GameData.LoadPlayerPrefs(2));
        Assert.False(rewards.playerSelection.ButtonReward.activeSelf);
        Assert.True(rewards.playerSelection.SelectBtn.activeSelf);

        Scenes.Open("Level_Menu");
        rewards = Find<AppodealUniversal>();
        // Level 2 stays locked until reward 3 has been earned three times; after two, ImageBlocked
        // is still shown.
        rewards.OnGoLoadLevel(2);
        Assert.False(rewards.GameLoad2.activeSelf);
        rewards.OnGoReward(3);
        rewards.OnGoReward(3);
        Assert.True(rewards.ImageBlocked.activeSelf);
        rewards.OnGoReward(3);
        Assert.False(rewards.ImageBlocked.activeSelf);
        rewards.OnGoLoadLevel(2);
        Assert.True(rewards.GameLoad2.activeSelf);
        Assert.True(Scenes.Await("Gameplay2"));
    }

    [Fact]
    public void Interstitial()
    {
        Scenes.Open("Level_Menu");
        // Opening the level menu shows one interstitial, and each ShowInterstitial call adds one
        // more to Appodeal.shown.
        Assert.Equal(new[] { Appodeal.INTERSTITIAL }, Appodeal.shown);
        Find<AdsScript>().ShowInterstitial();
        Assert.Equal(2, Appodeal.shown.Count);
    }

    [Theory]
    [InlineData("left", "Gameplay1")]
    [InlineData("right", "Gameplay2")]
    public void LevelSelectionLoadsTheLevelsScene(string direction, string scene)
    {
        Scenes.Open("Level_Menu");
        LevelSelection levels = Find<LevelSelection>();
        levels.SelectionBtn(direction);
        levels.OnBtnLevel();
        Assert.True(levels.loading.activeSelf);
        Scenes.Run(Scenes.Step);
        Assert.Equal(scene, Scene);

        Scenes.Open("Level_Menu");
        // SceneChange(1) leads back to MainMenu, again after one frame.
        Find<LevelSelection>().SceneChange(1);
        Scenes.Run(Scenes.Step);
        Assert.Equal("MainMenu", Scene);
    }

    [Theory]
    [InlineData("Loading", "", "MainMenu")]
    [InlineData("LoadingLevelMenu", "", "Level_Menu")]
    [InlineData("LoadingGameplay1", "", "Gameplay1")]
    [InlineData("LoadingSaved", "NamLev", "Gameplay2")]
    [InlineData("LoadingBattle", "LevelName", "Level_Menu")]
    [InlineData("LoadingBattle", "", "GameScene")]
    public void LoadingScreens(string scene, string key, string next)
    {
        if (key != "") PlayerPrefs.SetString(key, next);
        Scenes.Open(scene);
        UnityEngine.UI.Image bar = Scenes.Get("LoadingBar").GetComponent<UnityEngine.UI.Image>();
        Scenes.Run(0.4f); // A frame past LoadGameScene's 0.3 s wait, which added-up frame times may miss
        Assert.True(bar.fillAmount > 0);
        Assert.True(Scenes.Await(next));
    }

    [Fact]
    public void DelaySceneLoaderWaitsItsDelayEvenWhenPaused()
    {
        Scenes.Open("Gameplay1");
        // With timeScale 0, Time.time and deltaTime stand still while Scenes.Run still steps
        // frames, so the loader must measure its delay some other way.
        Time.timeScale = 0;
        Scenes.Get("LevelComplete").SetActive(true);
        Scenes.Get("Home").SetActive(true);
        Scenes.Run(0.8f);
        // Still in Gameplay1 after 0.8 s, but in MainMenu within 0.5 s more, so the delay lies
        // between 0.8 and 1.3 s.
        Assert.Equal("Gameplay1", Scene);
        Assert.True(Scenes.Await("MainMenu", 0.5f));
    }

    [Fact]
    public void TutorialOnTheFirstRunOnly()
    {
        Scenes.Open("Gameplay1");
        Assert.True(Scenes.Get("TutorialCanvas").activeSelf);
        // Saved prefs are not cleared between two openings within one test, so the second opening
        // sees that the tutorial has already been shown.
        Scenes.Open("Gameplay1");
        Assert.False(Scenes.Get("TutorialCanvas").activeSelf);
    }

    [Fact]
    public void VehicleSpawn()
    {
        GameData.SaveSelectedPlayerPref(1);
        Scenes.Open("Gameplay1");
        VehiclePlay car = Find<VehiclePlay>();
        Assert.Equal("Car2(Clone)", car.name);
        Assert.Equal(Scenes.Get("SpawnPoint").transform.position, car.transform.position);
        // The seat point is parented to the spawned car's transform, so a boarded passenger moves
        // with the car.
        Assert.Same(car.transform, car.passengerSitPoint.transform.parent);
    }

    [Fact]
    public void Destinations()
    {
        Scenes.Open("Gameplay1");
        RandomPointSelection points = Find<RandomPointSelection>();
        PassengerHandler point = Destination;
        Assert.Equal("PickUpPoint", point.name);
        Assert.Equal(points.currentDestinationPoint.transform.position, point.transform.position);
        // A new destination is never placed nearer than minSpawnDistance.
        Assert.True(points.spawnedpointDistance >= points.minSpawnDistance);
        Assert.Null(point.spawnedPassenger);

        Scenes.Run(1.1f);
        Assert.Equal(point.passengerPoint.transform.position, point.spawnedPassenger.transform.position);
        Vector3 d = point.transform.position - Scenes.Get("GuideArrow").transform.position;
        // The guide arrow's yaw is the direction to the point in degrees, mapped into 0 to 360 and
        // compared to three decimals; for example, d = (1, 0, 0) gives 90.
        Assert.Equal((Math.Atan2(d.x, d.z) * 180 / Math.PI + 360) % 360, Scenes.Get("GuideArrow").transform.eulerAngles.y, 3);

        GameObject before = points.currentDestinationPoint;
        // A selects a new destination point and moves the handler onto it.
        Engine.Press(KeyCode.A);
        Scenes.Run(Scenes.Step);
        Assert.NotSame(before, points.currentDestinationPoint);
        Assert.Equal(points.currentDestinationPoint.transform.position, Destination.transform.position);
    }

    [Fact]
    public void ParkingAndPickUp()
    {
        VehiclePlay car = DriveToPickUp(1);
        PassengerHandler pickUp = Destination;
        Assert.True(GamePlay.Instance.parkingProgress.gameObject.activeSelf);
        // After 1 s on the point the bar is about 0.3 full, so it fills in roughly 3 to 4 s.
        Assert.InRange(GamePlay.Instance.parkingProgress.fillAmount, 0.25f, 0.35f);

        Scenes.Run(2.5f);
        // At 3.5 s the car is snapped onto parkingReference, the action camera replaces the main
        // camera, and driving and the point's collider are switched off.
        Assert.Equal(pickUp.transform.Find("parkingReference").position, car.transform.position);
        Assert.True(pickUp.actionCamera.activeSelf);
        Assert.False(GameState.Instance.mainCamera.activeSelf);
        Assert.False(car.GetComponent<RCC_CarControllerV3>().canControl);
        Assert.False(pickUp.GetComponent<BoxCollider>().enabled);

        Scenes.Run(3);
        Assert.False(pickUp.spawnedPassenger.activeSelf);
        Assert.False(pickUp.actionCamera.activeSelf);
        Assert.True(GameState.Instance.mainCamera.activeSelf);
        Assert.True(car.GetComponent<RCC_CarControllerV3>().canControl);
        // After boarding, a 60 s countdown starts and the destination becomes the drop point.
        Assert.Equal(60, CountDownTime.Instance.totalTime);
        Assert.True(Timer.Instance.countTime);
        Assert.Equal("DropPoint", Destination.name);
    }

    [Fact]
    public void LeavingTheParkingPointResetsTheBar()
    {
        VehiclePlay car = DriveToPickUp(1);
        car.transform.position = new Vector3(0, 0, 0);
        Scenes.Run(Scenes.Step);
        // Leaving the point resets the bar to 0 and hides it, instead of pausing it.
        Assert.Equal(0, GamePlay.Instance.parkingProgress.fillAmount);
        Assert.False(GamePlay.Instance.parkingProgress.gameObject.activeSelf);
    }

    [Fact]
    public void DropAndResult()
    {
        VehiclePlay car = DriveToPickUp();
        PassengerHandler pickUp = Find<PassengerHandler>();
        PassengerHandler drop = Destination;
        GameData.SaveCoin(0);
        Scenes.Run(3);
        car.transform.position = drop.transform.position;
        Scenes.Run(6);

        Assert.Equal(PassengerHandler.ParkingPoint.pickPoint, pickUp.parkingPoint);
        Assert.Same(pickUp.spawnedPassenger, drop.spawnedPassenger);
        Assert.True(drop.spawnedPassenger.activeSelf);
        Assert.True(Vector3.Distance(drop.spawnedPassenger.transform.position, drop.passengerPoint.transform.position) < 1);
        // used is the percentage of the 60 s countdown spent; the range 10 to 15 means 6 to 9 s.
        float used = Timer.Instance.currentTime / 60 * 100;
        Assert.InRange(used, 10, 15);
        // Reward is 200 scaled by the unused share and truncated; used 12.5 gives (int)(200 × 87.5
        // / 100) = 175.
        Assert.Equal((int)(200 * (100 - used) / 100), GameData.LoadCoin());
        Assert.True(GameState.Instance.levelCompletePanel.activeSelf);
        Assert.False(GameState.Instance.gameOverPanel.activeSelf);
        // The expected text holds only while fewer than 10 s have passed, which the range above
        // ensures.
        Assert.Equal("00:0" + (int)Timer.Instance.currentTime, Timer.Instance.timerText[0].text);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ARunOutCountdownIsGameOverButInFreeMode(bool freeMode)
    {
        MenuScript.isFreeMode = freeMode;
        VehiclePlay car = DriveToPickUp();
        GameData.SaveCoin(0);
        // 61 s is one second past the 60 s countdown.
        Scenes.Run(61);
        Assert.True(CountDownTime.Instance.timeOver);
        car.transform.position = Destination.transform.position;
        Scenes.Run(4);
        // No coins either way; only the panel shown depends on free mode.
        Assert.Equal(0, GameData.LoadCoin());
        Assert.Equal(freeMode, GameState.Instance.levelCompletePanel.activeSelf);
        Assert.Equal(!freeMode, GameState.Instance.gameOverPanel.activeSelf);
    }

    [Fact]
    public void FuelDamageAndSignals()
    {
        Scenes.Open("Gameplay1");
        GetVariables gauges = Find<GetVariables>();
        RCC_CarControllerV3 engine = Find<RCC_CarControllerV3>();
        Scenes.Run(1);
        // Fuel drops by about 1 per second while driving, and the gauge shows Fuel / 100.
        Assert.InRange(gauges.Fuel, 98.7f, 99.1f);
        Assert.Equal(gauges.Fuel / 100, gauges.ImageFuel.fillAmount, 2);

        // 0.05 fuel runs out within 0.2 s, which stops the engine and opens the reward window and
        // the start button.
        gauges.Fuel = 0.05f;
        Scenes.Run(0.2f);
        Assert.False(engine.engineRunning);
        Assert.True(gauges.WindowRewardFuel.activeSelf);
        Assert.True(gauges.ButStart.activeSelf);
        GameData.SaveCoin(150);
        // Refuelling costs 100 coins (150 → 50), fills the tank to 100 and plays the deductCoin
        // animation.
        gauges.AddFuel();
        Assert.Equal(100, gauges.Fuel);
        Assert.Equal(50, GameData.LoadCoin());
        Assert.True(gauges.deductCoin.isPlaying);

        // HP at 0 opens WindowRewardRemont after one frame.
        gauges.HP = 0;
        Scenes.Run(Scenes.Step);
        Assert.True(gauges.WindowRewardRemont.activeSelf);

        // Choosing 1 after 0 turns 0's indicator off and 1's on, and choosing 1 again turns it
        // off.
        gauges.OnPovor(0);
        gauges.OnPovor(1);
        Assert.False(gauges.carState.OBProecLeft.activeSelf);
        Assert.True(gauges.carState.ObProjectRight.activeSelf);
        gauges.OnPovor(1);
        Assert.False(gauges.carState.ObProjectRight.activeSelf);
    }

    [Fact]
    public void RefuelAndRepairWithoutCoinsDoNothing()
    {
        Scenes.Open("Gameplay1");
        GetVariables gauges = Find<GetVariables>();
        gauges.Fuel = gauges.HP = 10;
        // 99 coins is below the 100 that AddFuel costs, and AddRemont leaves them untouched too.
        GameData.SaveCoin(99);
        gauges.AddFuel();
        gauges.AddRemont();
        Assert.Equal(10, gauges.Fuel);
        Assert.Equal(10, gauges.HP);
        Assert.Equal(99, GameData.LoadCoin());
    }

    [Fact]
    public void CoinShop()
    {
        Scenes.Open("MainMenu");
        Shop shop = Find<Shop>();
        Assert.False(shop.restorePurchase.activeSelf);
        shop.NotEnoughCoinDlg.SetActive(true);
        shop.AddCoins(500);
        // AddCoins takes signed amounts: 0 + 500 − 200 = 300, which is both shown and saved, and
        // the open dialog is closed within 0.2 s.
        shop.AddCoins(-200);
        Assert.Equal("300", shop.currentConisText.text);
        Scenes.Run(0.2f);
        Assert.False(shop.NotEnoughCoinDlg.activeSelf);
        Assert.Equal(300, GameData.LoadCoin());
    }
}
