/*
 * Drives the Menu_NewUpgrade and Menu_Cheat scenes: what the menu shows, dialogs and Escape,
 * starting the level, Play Games sign-in, the rewarded coins video, and the cheat menu's edits to
 * stored coins and diamonds. Results are read from the printed show output, Engine's scene and
 * quit flag, and DataStorage.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;
using UnityEngine.UI;
using Xunit;

public class MenuTests : TestBase
{
    [Fact]
    public void MenuShowsCoinsRocketLabelsDeviceAndPrice()
    {
        Load("Menu_NewUpgrade");
        // Coins set after loading appear with a thousands separator about two seconds later. The
        // Price text shows the store's localized price string.
        DataStorage.data.setCurrentCoins(1500);
        Wait(2.1f);
        string shown = Output("show");
        Assert.Contains("text Coins: 1,500", shown);
        Assert.Contains("image SpaceShuttle: on", shown);
        Assert.NotNull(Find<Image>("RocketImage").sprite);
        Assert.Contains("text StartLabel: START", shown);
        Assert.Contains("text DeviceID: " + SystemInfo.deviceUniqueIdentifier, shown);
        Assert.Contains("text Price: 0,99 €", shown);
    }

    [Fact]
    public void DialogsOpenAndEscapeClosesThemBeforeQuitting()
    {
        Load("Menu_NewUpgrade");
        // With both dialogs open, Escape closes the in-app dialog and keeps the settings dialog.
        // Once every dialog is closed, Escape requests quit.
        Do("click HeaderManager ShowInAppDialog");
        Do("click HeaderManager ShowSettingsDialog");
        Assert.NotNull(GameObject.Find("InAppDialog"));
        Do("key Escape");
        Assert.Null(GameObject.Find("InAppDialog"));
        Assert.NotNull(GameObject.Find("SettingsDialog"));
        Do("click HeaderManager CloseSettingsDialog");
        Do("click MenuManager showInfoDialog Hello");
        Assert.Contains("text InfoDialogText: Hello", Output("show"));
        Do("click InfoDialog CloseInfoDialog");
        Assert.Null(GameObject.Find("InfoDialog"));
        Do("key Escape");
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void StartButtonLoadsTheLevel()
    {
        Load("Menu_NewUpgrade");
        Do("click MenuManager StartLevelEarth");
        Wait(0.02f);
        Assert.Equal("Level_Earth", Engine.scene);
    }

    [Fact]
    public void PlayGamesSignsInAutomaticallyFromTheSecondStart()
    {
        // The first menu load with a signed-out user does not sign in. The first showAchievements
        // click signs in without opening achievements, and the second click opens them. After
        // that, reloading the menu signs in by itself.
        var user = (LocalUser)PlayGamesPlatform.Instance.localUser;
        user.SetAuthenticated(false);
        Load("Menu_NewUpgrade");
        Assert.False(user.authenticated);
        string shown = Output("click PlayService showAchievements");
        Assert.DoesNotContain("achievements opened", shown);
        Assert.True(user.authenticated);
        Assert.Contains("achievements opened", Output("click PlayService showAchievements"));

        user.SetAuthenticated(false);
        Load("Menu_NewUpgrade");
        Assert.True(user.authenticated);
        Assert.Contains("leaderboards opened", Output("click PlayService showLeaderBoards"));
    }

    [Fact]
    public void RewardedVideoInTheMenuGivesCoins()
    {
        // The rewarded coins button is there after about two seconds. Watching the video adds 250
        // coins, and the button is gone a second later.
        Load("Menu_NewUpgrade");
        Wait(2.1f);
        Assert.NotNull(GameObject.Find("RewardedCoinsButton"));
        Assert.Contains("ad: rewarded video", Output("click AdMobService showRewardedVideo True"));
        Assert.Equal(250, DataStorage.data.getCoins());
        Wait(1);
        Assert.Null(GameObject.Find("RewardedCoinsButton"));
    }

    [Fact]
    public void CheatMenuEditsCoinsAndDiamonds()
    {
        Load("Menu_Cheat");
        // AddInDb adds the typed coins and clears the input field.
        Do("type CoinsInput 500");
        Do("click CheatMenu AddInDb");
        Assert.Contains("text Coins: 500", Output("show"));
        Assert.Equal("", Find<InputField>("CoinsInput").text);
        Do("type CoinsInput 200");
        Do("type DiamondsInput 7");
        Do("click CheatMenu SetInDB");
        // With coins set to 200 and diamonds to 7, subtracting 10 diamonds leaves 0, not -3.
        Do("type DiamondsInput 10");
        Do("click CheatMenu SubInDb");
        Assert.Equal(200, DataStorage.data.getCoins());
        Assert.Equal(0, DataStorage.data.getDiamonds());
        Do("type DiamondsInput 3");
        Do("click CheatMenu AddInDb");
        Assert.Equal(3, DataStorage.data.getDiamonds());

        // DeleteDB zeroes the data and shows a toast that is gone after about four seconds. Escape
        // then goes back to the upgrade menu.
        Do("click CheatMenu DeleteDB");
        Assert.Contains("text Toast: ALL DATA DELETED", Output("show"));
        Assert.Equal(0, DataStorage.data.getDiamonds());
        Wait(4.1f);
        Assert.DoesNotContain("Toast", Output("show"));
        Do("key Escape");
        Assert.Equal("Menu_NewUpgrade", Engine.scene);
    }
}
