// The start: plays one run through every part of the game on its own classes, clicking buttons by
// calling the methods they call; Scenes does the engine's part. Prints one line a step.
using AppodealAds.Unity.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    static void Say(string line) => System.Console.WriteLine(line);
    static string Scene => SceneManager.GetActiveScene().name;
    static string Coins => GameData.LoadCoin() + " coins";

    static void Loading(string scene, string next)
    {
        Scenes.Open(scene);
        Image bar = Scenes.Get("LoadingBar").GetComponent<Image>();
        Scenes.Run(0.4f); // A frame past LoadGameScene's 0.3 s wait, which added-up frame times may miss
        float fill = bar.fillAmount;
        Say($"{scene}: bar at {fill:F2}, then loaded \"{(Scenes.Await(next) ? Scene : "nothing")}\"");
    }

    public static void Main()
    {
        Loading("Loading", "MainMenu");
        Scenes.Run(0.2f);
        MenuScript menu = Object.FindObjectOfType<MenuScript>();
        Say($"Main menu, first launch: vehicle 1 owned = {GameData.LoadPlayerPrefs(1) == 1}, label \"{menu.currentCoins.text}\"");
        GameData.SaveCoin(40);
        Engine.Press(KeyCode.R);
        Scenes.Run(0.1f);
        Say($"R: progress erased, {Coins}, vehicle 1 owned = {GameData.LoadPlayerPrefs(1) == 1}");
        Scenes.Open("MainMenu");
        menu = Object.FindObjectOfType<MenuScript>();
        Say($"Main menu reopened, a first launch again: vehicle 1 owned = {GameData.LoadPlayerPrefs(1) == 1}");

        AppodealUniversal rewards = Object.FindObjectOfType<AppodealUniversal>();
        rewards.OnGoReward(1);
        rewards.OnGoReward(2);
        Say($"Videos for coins and for vehicle 2: {Coins}, vehicle 2 owned = {GameData.LoadPlayerPrefs(2) == 1}");

        int ads = Appodeal.shown.Count;
        menu.EnablePlayerSelection(true);
        Scenes.Run(0.2f);
        PlayerSelection shop = Object.FindObjectOfType<PlayerSelection>();
        Say($"Vehicle shop open: main panel {Scenes.Get("MainPanel").activeSelf}, interstitial shown = {Appodeal.shown.Count > ads}, left arrow {shop.leftBtn.activeSelf}, label \"{shop.buyText.text}\"");
        shop.SelectionBtn("right");
        Say($"Vehicle 2: \"{shop.buyText.text}\", video offered = {shop.ButtonReward.activeSelf}");
        shop.SelectionBtn("right");
        Scenes.Run(0.1f);
        shop.BuyButton();
        Say($"Vehicle 3 for {shop.prices[2]} with {Coins}: not-enough dialog {shop.NotEnoughCoinDlg.activeSelf}, right arrow {shop.rightBtn.activeSelf}");
        Object.FindObjectOfType<Shop>().AddCoins(1000);
        Scenes.Run(0.2f);
        shop.BuyButton();
        shop.SelectButton();
        Say($"Coin shop +1000, bought vehicle 3: {Coins}, \"{shop.buyText.text}\", dialog {shop.NotEnoughCoinDlg.activeSelf}, selected index {GameData.LoadSelectedPlayerPrefs()}");

        menu.SwitchScene("LoadingLevelMenu");
        Say($"Play: loading screen {menu.loadingScreen.activeSelf}");
        Scenes.Run(0.1f);
        Loading(Scene, "Level_Menu");
        Scenes.Run(0.2f);
        Say($"Level menu: interstitial {(Appodeal.shown[Appodeal.shown.Count - 1] == Appodeal.INTERSTITIAL ? "shown" : "not shown")}");
        LevelSelection levels = Object.FindObjectOfType<LevelSelection>();
        levels.SelectionBtn("right");
        levels.SelectionBtn("right");
        Say($"Level carousel: level {LevelSelection.LevelSelect + 1} of 2 shown = {levels.levels[1].activeSelf}");
        rewards = Object.FindObjectOfType<AppodealUniversal>();
        rewards.OnGoLoadLevel(2);
        Say($"Level 2 locked: loader opened = {rewards.GameLoad2.activeSelf}");
        for (int i = 0; i < 3; i++) rewards.OnGoReward(3);
        rewards.OnGoLoadLevel(2);
        Say($"Three videos: {rewards.TextCounts.text}, lock shown = {rewards.ImageBlocked.activeSelf}, loader opened = {rewards.GameLoad2.activeSelf}");
        Scenes.Run(0.3f);
        Say($"Level 2 loading: bar at {Scenes.Get("LoadingBar").GetComponent<Image>().fillAmount:F2}, then loaded \"{(Scenes.Await("Gameplay2") ? Scene : "nothing")}\"");

        Scenes.Run(0.1f);
        VehiclePlay car = Object.FindObjectOfType<VehiclePlay>();
        Say($"Spawned {car.name} at {car.transform.position}; tutorial shown = {Scenes.Get("TutorialCanvas").activeSelf}");
        RandomPointSelection points = Object.FindObjectOfType<RandomPointSelection>();
        Scenes.Run(1.1f);
        PassengerHandler pickUp = points.currentSpawnedDestination.GetComponent<PassengerHandler>();
        Say($"{pickUp.name} at {pickUp.transform.position}, {points.spawnedpointDistance:F0} m from the last; passenger {pickUp.spawnedPassenger.name} at {pickUp.spawnedPassenger.transform.position}; arrow turned to {Scenes.Get("GuideArrow").transform.eulerAngles.y:F0} degrees");

        car.transform.position = pickUp.transform.position;
        Scenes.Run(1);
        Say($"Car in the point: parking bar {GamePlay.Instance.parkingProgress.fillAmount:F2}");
        Scenes.Run(2.5f);
        Say($"Parked at {car.transform.position}, action camera {pickUp.actionCamera.activeSelf}, passenger walking to the seat");
        Scenes.Run(3);
        PassengerHandler drop = points.currentSpawnedDestination.GetComponent<PassengerHandler>();
        Say($"Boarded: main camera {GameState.Instance.mainCamera.activeSelf}, control {car.GetComponent<RCC_CarControllerV3>().canControl}, countdown {CountDownTime.Instance.totalTime}s, stopwatch running {Timer.Instance.countTime}, {drop.name} at {drop.transform.position}");

        car.transform.position = drop.transform.position;
        int before = GameData.LoadCoin();
        Scenes.Run(4);
        int paid = GameData.LoadCoin() - before;
        bool complete = GameState.Instance.levelCompletePanel.activeSelf;
        Say($"Dropped: passenger {drop.spawnedPassenger.name} walks out to {drop.spawnedPassenger.transform.position}; paid {paid} of {drop.spawnedPassenger.GetComponent<PassengerProperty>().reward} after {Timer.Instance.timerText[0].text}");
        Say($"Result: level complete {GameState.Instance.levelCompletePanel.activeSelf}, game over {GameState.Instance.gameOverPanel.activeSelf}");

        GetVariables gauges = Object.FindObjectOfType<GetVariables>();
        Say($"Fuel {gauges.Fuel:F1} (gauge {gauges.ImageFuel.fillAmount:F2}), HP {gauges.HP}");
        gauges.AddFuel();
        gauges.OnPovor(0);
        Say($"Refuelled: fuel {gauges.Fuel}, {Coins}; left signal {gauges.carState.OBProecLeft.activeSelf}, right {gauges.carState.ObProjectRight.activeSelf}");

        Scenes.Get("Home").SetActive(true);
        Say($"Home: loaded \"{(Scenes.Await("MainMenu") ? Scene : "nothing")}\"");
        Scenes.Run(0.2f);
        menu = Object.FindObjectOfType<MenuScript>();
        menu.SetPlayer();
        Engine.Press(KeyCode.Escape);
        Scenes.Run(0.1f);
        Say($"Main menu: label \"{menu.currentCoins.text}\", shown car {System.Array.FindIndex(menu.players, p => p.activeSelf) + 1}, exit dialogue {menu.exitDialogue.activeSelf}");
        menu.RemoveAds();
        ads = Appodeal.shown.Count;
        menu.EnablePlayerSelection(true);
        Scenes.Run(0.2f);
        Say($"Ads removed: button {menu.removeAdsBtn.activeSelf}, shop interstitial shown = {Appodeal.shown.Count > ads}");

        Loading("LoadingGameplay1", "Gameplay1");
        PlayerPrefs.SetString("NamLev", "Level_Menu");
        Loading("LoadingSaved", "Level_Menu");
        Loading("LoadingBattle", "GameScene");
        Scenes.Open("Level_Menu");
        Object.FindObjectOfType<LevelSelection>().SelectionBtn("left");
        Object.FindObjectOfType<LevelSelection>().OnBtnLevel();
        Say($"Level 1 button: loaded \"{(Scenes.Await("Gameplay1") ? Scene : "nothing")}\", tutorial shown again = {Scenes.Get("TutorialCanvas").activeSelf}");
        Say($"Run over: level complete = {complete}, {paid} coins paid for the ride, {Coins} saved");
    }
}
