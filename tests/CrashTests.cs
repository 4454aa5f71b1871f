/*
 * Covers what happens when the rocket hits something in Level_Earth: the crash itself, hits that
 * must not kill, leaving by Escape, falling obstacles, the mine, and the game-over screen's Retry,
 * Quit, Revive and ad paths. Results are read from GameMaster, DataStorage and the shown text.
 * FlyInto is the shared set-up. It loads the level, adds 200 coins and places an obstacle 12 units
 * straight above the rocket, so most tests begin just after a crash.
 */
using System.Collections;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;
using Xunit;

public class CrashTests : TestBase
{
    static Rigidbody2D FlyInto(string prefab)
    {
        Load("Level_Earth");
        Wait(1);
        // These 200 coins come back later as SessionCoins: 200 on the game-over screen, and as 200
        // and then 400 saved coins after one and two runs in RetrySavesAndReplays.
        GameMaster.gm.addCoins(200);
        Rigidbody2D obstacle = Obstacle(prefab, 0, Rocket.transform.position.y + 12).GetComponent<Rigidbody2D>();
        Wait(0.2f);
        return obstacle;
    }

    [Fact]
    public void HardHitKillsAndGameOverFollows()
    {
        FlyInto("Asteroid");
        // The wreck position is taken right after the hit and must be the same a second later,
        // since the body is expected to have become Static.
        Vector3 wreck = Rocket.transform.position;
        Assert.Single(Object.FindObjectsOfType<ParticleSystem>(), p => p.name == "ExplosionEffect(Clone)");
        Assert.Equal(RigidbodyType2D.Static, Body.bodyType);
        Assert.False(Rocket.GetComponent<SpriteRenderer>().enabled || Playing("Thruster"));
        Wait(1);
        Assert.Equal(wreck, Rocket.transform.position);
        string shown = Output("show");
        // Best: 0 holds because no high score has been stored yet on this first run. The missing
        // Velocity text and LeftButton show that the flight display is hidden on game over.
        Assert.Contains("text Score: " + GameMaster.gm.getActualScore(), shown);
        Assert.Contains("text Best: 0", shown);
        Assert.Contains("text SessionCoins: 200", shown);
        Assert.DoesNotContain("text Velocity", shown);
        Assert.DoesNotContain("LeftButton", shown);
    }

    [Fact]
    public void SoftTouchesAndShieldsDoNotKill()
    {
        Load("Level_Earth");
        Wait(0.1f);
        Player player = Rocket.GetComponent<Player>();
        // Steering is turned off and the body made Kinematic, so the rocket moves only by the
        // velocity set here. A slow 0.9 fall onto 2.6 is a touch that must not end the game.
        Rocket.GetComponent<RocketCharacter2D>().enabled = false;
        Body.bodyType = RigidbodyType2D.Kinematic;
        Body.velocity = new Vector2(0, -0.9f);
        Rocket.transform.position = new Vector3(0, 2.6f);
        Wait(0.2f);
        Assert.False(GameMaster.gm.getGameEnded());

        // An asteroid that does not move is placed at 10, and the rocket is moved under it to 4.5.
        // This touch must not end the run either.
        MoveObstacle slow = Obstacle("Asteroid", 0, 10);
        slow.moving = false;
        Rocket.transform.position = new Vector3(0, 4.5f);
        Wait(0.2f);
        Assert.False(GameMaster.gm.getGameEnded());

        // The shield is started twice, two seconds apart. A satellite met 1.6 s after the second
        // start is absorbed, and one met 3.6 s after it ends the game, so each shield run lasts
        // between those two times.
        player.StartCoroutine(player.enableSchutzSchild());
        Wait(2);
        player.StartCoroutine(player.enableSchutzSchild());
        Body.velocity = new Vector2(0, 50);
        Wait(1.5f);
        Obstacle("Satellite", 0, Rocket.transform.position.y + 2);
        Wait(0.1f);
        Assert.False(GameMaster.gm.getGameEnded());
        Wait(2);
        Obstacle("Satellite", 0, Rocket.transform.position.y + 2);
        Wait(0.1f);
        Assert.True(GameMaster.gm.getGameEnded());
    }

    [Fact]
    public void EscapeEndsTheRun()
    {
        Load("Level_Earth");
        Wait(1);
        // The first Escape ends the run, and the game-over screen is active about a second later.
        // A second Escape goes to the menu scene, and the death counter has counted this one run.
        Do("key Escape");
        Wait(1.1f);
        Assert.True(GameObject.Find("GameOverUI").activeSelf);
        Do("key Escape");
        Wait(0.1f);
        Assert.Equal("Menu_NewUpgrade", Engine.scene);
        Assert.Equal(1, DataStorage.data.getDieCounter());
    }

    [Fact]
    public void HitObstacleFallsAndFades()
    {
        Load("Level_Earth");
        Wait(1);
        Player player = Rocket.GetComponent<Player>();
        // With the shield up the rocket survives, and the asteroid takes the hit instead. It is
        // marked hadCollision, falls faster than 5 downward, has faded to a partial alpha by 1.8 s
        // and is destroyed by 3.3 s.
        player.StartCoroutine(player.enableSchutzSchild());
        Rigidbody2D obstacle = Obstacle("Asteroid", 0, Rocket.transform.position.y + 12).GetComponent<Rigidbody2D>();
        obstacle.GetComponent<MoveObstacle>().minMovementSpeedX = 1;
        Wait(0.3f);
        Assert.True(obstacle.GetComponent<MoveObstacle>().hadCollision);
        Wait(1.5f);
        Assert.True(obstacle.velocity.y < -5);
        float alpha = obstacle.GetComponent<SpriteRenderer>().color.a;
        Assert.InRange(alpha, 0.1f, 0.9f);
        Wait(1.5f);
        Assert.True(obstacle == null);
    }

    [Fact]
    public void ExplosiveObstacleBlowsUpAndPushesTheBody()
    {
        Load("Level_Earth");
        Wait(1);
        // Steering off, no gravity and a fixed upward speed of 50 put the rocket on a known course
        // toward the mine 10 above it. After 0.1 s the mine is gone, an explosion effect exists
        // and the upward speed has dropped below 49.
        Rocket.GetComponent<RocketCharacter2D>().enabled = false;
        Player player = Rocket.GetComponent<Player>();
        player.StartCoroutine(player.enableSchutzSchild());
        Body.gravityScale = 0;
        Body.velocity = new Vector2(0, 50);
        Rocket.transform.position = new Vector3(0, 60);
        Rigidbody2D mine = Obstacle("Mine", 0.5f, 70).GetComponent<Rigidbody2D>();
        Wait(0.1f);
        Assert.True(mine == null);
        Assert.Contains(Object.FindObjectsOfType<ParticleSystem>(), p => p.name == "ExplosionEffect(Clone)");
        Assert.True(Body.velocity.y < 49);
    }

    [Fact]
    public void RetrySavesAndReplays()
    {
        ((LocalUser)PlayGamesPlatform.Instance.localUser).SetAuthenticated(true);
        // The Play Games user is marked as signed in first, and Retry then prints the score report
        // to the leaderboard.
        FlyInto("Asteroid");
        Wait(1);
        int score = GameMaster.gm.getActualScore();
        // Retry reports the run's score and reloads Level_Earth with a new game. It stores the 200
        // session coins and makes the score the high score.
        Assert.Contains("score " + score + " reported to YOUR_LEADERBOARD_ID", Output("click GameOverUI Retry"));
        Wait(0.1f);
        Assert.Equal("Level_Earth", Engine.scene);
        Assert.False(GameMaster.gm.getGameEnded());
        Assert.Equal(200, DataStorage.data.getCoins());
        Assert.Equal(score, DataStorage.data.getHighScore());

        FlyInto("Satellite");
        Wait(1);
        // The high score expected after the second run is the larger of the two scores. Quit then
        // goes to the menu with two deaths and 400 coins saved in all.
        score = System.Math.Max(score, GameMaster.gm.getActualScore());
        Do("click GameOverUI Quit");
        Wait(0.1f);
        Assert.Equal("Menu_NewUpgrade", Engine.scene);
        Assert.Equal(2, DataStorage.data.getDieCounter());
        Assert.Equal(400, DataStorage.data.getCoins());
        Assert.Equal(score, DataStorage.data.getHighScore());
    }

    [Fact]
    public void ReviveFliesOnWithAStoredRevive()
    {
        Load("Level_Earth");
        // The revive is stored before FlyInto loads the level again, so DataStorage is expected to
        // keep it across the reload. Revive then moves the rocket up, uses up the revive, sets
        // revieved and brings back the flight display.
        DataStorage.data.setRevieves(1);
        FlyInto("Asteroid");
        Wait(1);
        Assert.True(GameObject.Find("ReviveButton") != null);
        float y = Rocket.transform.position.y;
        Do("click GameOverUI Revive");
        Wait(0.5f);
        Assert.True(Rocket.transform.position.y > y);
        Assert.Equal(0, DataStorage.data.getRevieves());
        Assert.True(GameMaster.gm.revieved);
        Assert.Contains("text Velocity", Output("show"));
    }

    [Fact]
    public void ReviveButtonRules()
    {
        FlyInto("Asteroid");
        Wait(1);
        // With no stored revive the button stays hidden. enableRevieve(true) forces it to appear,
        // but not once the run has already been revived.
        Assert.Null(GameObject.Find("ReviveButton"));
        GameMaster.gm.enableRevieve(true);
        Assert.NotNull(GameObject.Find("ReviveButton"));
        GameMaster.gm.revieved = true;
        GameMaster.gm.enableRevieve(true);
        Assert.Null(GameObject.Find("ReviveButton"));
    }

    [Fact]
    public void RewardedVideoOnGameOverBringsTheReviveButton()
    {
        FlyInto("Asteroid");
        // About three seconds after the crash, the rewarded-video button is offered. Watching it,
        // with the False argument as given, brings the Revive button, and the offer is gone a
        // second later.
        Wait(3.1f);
        Assert.NotNull(GameObject.Find("RewardedReviveButton"));
        Do("click GM showRewardedVideo False");
        Assert.NotNull(GameObject.Find("ReviveButton"));
        Wait(1);
        Assert.Null(GameObject.Find("RewardedReviveButton"));
    }

    [Fact]
    public void InterstitialShowsOnAHighScoreGameOver()
    {
        Load("Level_Earth");
        Wait(0.1f);
        // With steering off and a score of 8000 set directly, Escape ends the run, and the random
        // seed is fixed so the run repeats. The interstitial must not have shown by 1.18 s after
        // Escape, and must have shown by 1.38 s.
        Rocket.GetComponent<RocketCharacter2D>().enabled = false;
        GameMaster.gm.setActualScore(8000);
        UnityEngine.Random.InitState(1);
        Do("key Escape");
        Wait(1.08f);
        Assert.DoesNotContain("interstitial", Output("wait 0.1"));
        Assert.Contains("ad: interstitial", Output("wait 0.2"));
    }
}
