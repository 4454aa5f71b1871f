/*
 * Checks the coins, coin spawner, magnet and checkpoints of Level_Earth: where coins appear, what
 * picking one pays, the spawner's cooldown, the item puller's reach at an upgrade level, and the
 * checkpoint reward. Tests move objects by hand next to the rocket and then wait a frame or more
 * to see the effect.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemTests : TestBase
{
    static CoinItem[] Coins() => Object.FindObjectsOfType<CoinItem>();

    [Fact]
    public void CoinsComeInColumnsAheadAndPayWhenPicked()
    {
        Load("Level_Earth");
        Wait(1);
        CoinItem[] coins = Coins();
        Assert.NotEmpty(coins);
        // All coins but one lie more than 50 above the rocket, and the whole column shares one x.
        Assert.Equal(coins.Length - 1, coins.Count(c => c.transform.position.y > Rocket.transform.position.y + 50));
        Assert.Single(coins.Select(c => c.transform.position.x).Distinct());

        CoinItem coin = coins[0];
        float multiplier = GameMaster.gm.getMulti();
        // A coin moved 2 above the rocket is picked up within one 0.02 s step. It pays 20 times
        // the multiplier cut to an int, so a multiplier of 1.5 gives 30, and its own amount then
        // drops to 0.
        coin.transform.position = Rocket.transform.position + new Vector3(0, 2);
        Wait(0.02f);
        Assert.False(coin.gameObject.activeSelf);
        Assert.Equal((int)(20 * multiplier), GameMaster.gm.getSessionCoins());
        Assert.True(Playing("ItemPick"));
        Assert.Contains(Object.FindObjectsOfType<ParticleSystem>(), p => p.name == "PickUpEffect(Clone)");
        Assert.Equal(0, coin.getCoinAmount());
    }

    [Fact]
    public void SpawnerWaitsOutItsCooldownBetweenColumns()
    {
        Load("Level_Earth");
        // The spawner fields named actualCycleTime and actualCooldowntime are set to 1 and 2 s. No
        // new coins come between 1.5 and 2.9 s, and more come by 3.4 s, in a second column at
        // another x.
        Object.FindObjectsOfType<CoinSpawner>()[0].Set("actualCycleTime", 1f).Set("actualCooldowntime", 2f);
        Wait(1.5f);
        int column = Coins().Length;
        Wait(1.4f);
        Assert.Equal(column, Coins().Length);
        Wait(0.5f);
        Assert.True(Coins().Length > column);
        Assert.Equal(2, Coins().Select(c => c.transform.position.x).Distinct().Count());
    }

    [Fact]
    public void MagnetPullsItemsInReachAtAnUpgradedLevel()
    {
        Load("Menu_NewUpgrade");
        // Three item puller levels give a radius of 5. A coin placed 4 right and 6 up is drawn
        // toward the rocket's x within 0.08 s.
        DataStorage.data.addLevelItemPuller(3);
        Load("Level_Earth");
        Wait(1);
        Assert.Equal(5, Find<CircleCollider2D>("ItemPuller").radius);
        CoinItem coin = Coins()[0];
        Vector3 start = Rocket.transform.position + new Vector3(4, 6);
        coin.transform.position = start;
        Wait(0.08f);
        Assert.InRange(coin.transform.position.x, Rocket.transform.position.x, start.x - 0.1f);
    }

    [Fact]
    public void MagnetIsOffAtLevelZero()
    {
        // With no upgrade, the ItemPuller object is not in the scene.
        Load("Level_Earth");
        Wait(0.1f);
        Assert.Null(GameObject.Find("ItemPuller"));
    }

    [Fact]
    public void CheckpointPaysItsRoundedHeightAndGoes()
    {
        Load("Level_Earth");
        Wait(0.1f);
        Transform[] points = Object.FindObjectsOfType<CheckPoint>().Select(c => c.transform).ToArray();
        // The first six checkpoints sit at 50, 100, 150, 200, 250 and 375. After the rocket passes
        // 50 but not 100, the session holds 100 coins and only the first checkpoint is gone.
        Assert.Equal(new float[] { 50, 100, 150, 200, 250, 375 }, points.Take(6).Select(p => p.position.y));
        Wait(1.4f);
        Assert.True(Rocket.transform.position.y > 50 && Rocket.transform.position.y < 100);
        Assert.Equal(100, GameMaster.gm.getSessionCoins());
        Assert.True(points[0] == null);
        Assert.True(points[1] != null);
    }
}
