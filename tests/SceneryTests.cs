/*
 * Runs the Earth level through the TestBase helpers, holding the rocket still at set heights with
 * HoverAt and letting the engine run between checks, then asserts that the sky colour, stars,
 * trees and moon follow the height.
 */
using UnityEngine;
using Xunit;

public class SceneryTests : TestBase
{
    [Fact]
    public void SceneryChangesWithHeight()
    {
        UnityEngine.Random.InitState(1);
        Load("Level_Earth");
        Color sky = Find<SpriteRenderer>("Background").color;
        Vector3 cloud = GameObject.Find("Cloud").transform.position;
        Assert.Null(GameObject.Find("Stars"));
        Wait(3);
        Assert.Null(GameObject.Find("NewLevel"));
        Assert.False(GameMaster.start);
        Assert.NotEqual(cloud, GameObject.Find("Cloud").transform.position);

        HoverAt(1100);
        Wait(2.6f);
        Color dark = Find<SpriteRenderer>("Background").color;
        // At 1100 the blue channel is expected to be sky.b times 1 - 1100/5000, which is 0.78 of
        // it, compared to three decimal places.
        Assert.Equal(sky.b * (1 - 1100 / 5000f), dark.b, 3);
        Assert.NotNull(GameObject.Find("Stars"));
        Assert.Null(GameObject.Find("Trees"));
        Assert.Equal(1120, GameObject.Find("Moon").transform.position.y);

        HoverAt(1700);
        Wait(1);
        Assert.Null(GameObject.Find("Moon"));
        HoverAt(1200);
        Wait(1);
        Assert.Null(GameObject.Find("Moon"));
        HoverAt(100);
        Wait(1);
        Assert.Null(GameObject.Find("Stars"));
        Assert.NotNull(GameObject.Find("Trees"));
    }
}
