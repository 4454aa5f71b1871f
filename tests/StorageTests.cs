/*
 * Checks DataStorage persistence: values written before the menu scene reloads must read back,
 * upgrade levels must select entries from the SpaceShuttle stat tables, and the PlayerPrefs file
 * must hide keys and values; other tests cover device-keyed SecurePlayerPrefs, defaults and
 * clamping at zero, the parse helpers, the language switch and the AudioManager sound switch.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StorageTests : TestBase
{
    [Fact]
    public void ProgressIsSavedEncryptedAndReadBack()
    {
        DataStorage data = Storage();
        data.setCurrentCoins(1500);
        data.addsCurrentDiamonds(4);
        data.addsRevieves(2);
        data.addLevelThruster(3);
        data.addLevelBooster(2);
        data.addLevelControl(1);
        data.addLevelItemPuller(4);
        data.buyRocket(Constants.RocketIDs.rocket0);
        data.addFuelPickUpCounter();
        data.addMultiplicatorLevel();
        data.addMultiplicatorLevel();
        data.setSoundEnabled(false);
        data.setMusicEnabledn(false);
        // Setting 1500 and then adding 100 is expected to give 1600 coins, of which only the added
        // 100 count as earned.
        data.addsCurrentCoins(100);

        Load("Menu_NewUpgrade");
        data = DataStorage.data;
        Assert.Equal(1600, data.getCoins());
        Assert.Equal(100, data.getEarnedCoins());
        Assert.Equal(4, data.getDiamonds());
        Assert.Equal(2, data.getRevieves());
        Assert.True(data.hasRocketBought(Constants.RocketIDs.rocket0));
        Assert.Equal(1, data.getFuelPickUpCounter());
        Assert.Equal(2, data.getMultiplicatorLevel());
        Assert.False(data.isSoundEnabled() || data.isMusicEnabled());

        var levels = new PlayerLevelTO();
        // The levels are expected in thruster, booster, control, magnet order, with the magnet
        // level coming from addLevelItemPuller.
        Assert.Equal(new[] { 3, 2, 1, 4 }, new[] { levels.levelThruster, levels.levelBooster, levels.levelControl, levels.levelMagnet });
        PlayerAttributes attributes = data.getPlayerAttributes();
        var rocket = new SpaceShuttle();
        // Each attribute is the table entry at its level, so thruster level 3 selects both
        // TopSpeeds[3] and ThrusterForces[3].
        Assert.Equal(new[] { rocket.TopSpeeds[3], rocket.ThrusterForces[3], rocket.BoosterForces[2], rocket.SideThrusterForces[1], rocket.ItemPullRadius[4] },
            new[] { attributes.topSpeed, attributes.thrusterForce, attributes.boosterForce, attributes.sideBooster, attributes.itemPullRadius });
        Assert.Equal(new PlayerAttributes(100, 6500, 2000, 1000, 0).topSpeed, GameMaster.initPlayerAttributes().topSpeed);
        Assert.Equal(0, GameMaster.initPlayerAttributes().itemPullRadius);

        PlayerPrefs.Save();
        // PLAYERPREFS_FILE is the temp file TestBase sets; after Save, neither 1600 nor COINS may
        // appear there as plain text.
        string file = File.ReadAllText(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE"));
        Assert.DoesNotContain("1600", file);
        Assert.DoesNotContain("COINS", file);
    }

    [Fact]
    public void ValuesSavedOnAnotherDeviceReadAsEmpty()
    {
        // The third argument keys the value: the same string reads 900 back, DataStorage still
        // reads 0 coins, and a slightly altered key yields an empty string.
        SecurePlayerPrefs.SetString("COINS", "900", "another device");
        Assert.Equal("900", SecurePlayerPrefs.GetString("COINS", "another device"));
        Assert.Equal(0, Storage().getCoins());
        Assert.Equal("", SecurePlayerPrefs.GetString("COINS", "x", SystemInfo.deviceUniqueIdentifier + "!"));
        // A missing key returns the given default instead.
        Assert.Equal("x", SecurePlayerPrefs.GetString("MISSING", "x", "another device"));
    }

    [Fact]
    public void DefaultsAndClampsAtZero()
    {
        DataStorage data = Storage();
        Assert.True(data.hasAutoGPGSLogin());
        Assert.True(data.isSoundEnabled() && data.isMusicEnabled());
        Assert.True(data.hasRocketBought(Constants.RocketIDs.rocket1));
        Assert.False(data.hasRocketBought(Constants.RocketIDs.rocket0));
        data.setCurrentCoins(10);
        // Subtracting past zero is expected to stop at 0, both for 10 - 30 coins and for 5
        // diamonds or 1 revive taken from none.
        data.subCurrentCoins(30);
        data.subCurrentDiamonds(5);
        data.subRevieves(1);
        Assert.Equal(new[] { 0, 0, 0 }, new[] { data.getCoins(), data.getDiamonds(), data.getRevieves() });
        data.storeHighScore(50);
        // A lower score does not replace the stored 50.
        data.storeHighScore(40);
        Assert.Equal(50, data.getHighScore());
    }

    [Fact]
    public void IntParseFastReadsDigits()
    {
        Assert.Equal(123, DataStorage.IntParseFast("123"));
        Assert.Equal(0, DataStorage.IntParseFast(""));
        // BoolParse reads 7 as true and 0 as false.
        Assert.True(DataStorage.BoolParse("7"));
        Assert.False(DataStorage.BoolParse("0"));
    }

    [Fact]
    public void WordsFollowTheSettingOrTheMachinesLanguage()
    {
        // Set before Storage so that the menu load sees German; the base constructor restores
        // en_US for every test.
        Environment.SetEnvironmentVariable("LANG", "de_DE.UTF-8");
        DataStorage data = Storage();
        Assert.Equal("GESCHWINDIGKEIT", Resources.res.GetWord("VELOCITY"));
        data.setGermanEnabled(false);
        Assert.Equal("VELOCITY", Resources.res.GetWord("VELOCITY"));
        data.setGermanEnabled(true);
        Load("Menu_NewUpgrade");
        Wait(0.4f);
        Assert.Contains("text StartLabel: STARTEN", Output("show"));
        Assert.Equal("UNKNOWN", Resources.res.GetWord("UNKNOWN"));
    }

    [Fact]
    public void SoundsPlayByNameLoopsAreNotRestartedAndSilenceWhenOff()
    {
        Load("Level_Earth");
        Rocket.GetComponent<RocketCharacter2D>().enabled = false;
        AudioManager audio = AudioManager.instance;
        AudioSource thruster = GameObject.Find("Thruster").GetComponent<AudioSource>();
        audio.PlaySound("Thruster");
        float volume = thruster.volume;
        Wait(0.1f);
        // Playing a running loop again must neither restart it nor change its volume.
        audio.PlaySound("Thruster");
        Assert.Equal(volume, thruster.volume);
        Assert.True(thruster.isPlaying);
        audio.StopSound("Thruster");
        Assert.False(thruster.isPlaying);

        audio.PlaySound("Explosion");
        Assert.True(Playing("Explosion"));
        // With sound off, neither sound is expected to start.
        DataStorage.data.setSoundEnabled(false);
        Wait(0.1f);
        audio.PlaySound("Explosion");
        audio.PlaySound("Thruster");
        Assert.False(Playing("Explosion") || thruster.isPlaying);
    }
}
