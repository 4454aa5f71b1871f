/*
 * Flies the rocket in Level_Earth and checks its flight: climbing and steering with the on-screen
 * buttons, the top speed of an upgrade level, the display text and multiplier bar, obstacle areas
 * made ahead and removed, booster and accelerator fields, double-tap shifts and the camera. Every
 * check reads state after timed Wait calls, so the expected numbers depend on how long each step
 * runs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FlightTests : TestBase
{
    [Fact]
    public void RocketClimbsAndIsSteeredByTheMobileButtons()
    {
        // Fixes Unity's random seed so this run repeats the same way each time.
        UnityEngine.Random.InitState(1);
        Load("Level_Earth");
        Wait(1);
        // After one second the rocket must climb faster than 30 and be above 10, with the main
        // thruster's sound and particles running.
        Assert.True(Body.velocity.y > 30 && Rocket.transform.position.y > 10);
        Assert.True(Playing("Thruster"));
        Assert.True(Find<ParticleSystem>("ThrusterParticles").isPlaying);

        // The right button pushes right and runs the right side thruster. After the neutral state,
        // the x speed must not grow and both side effects stop.
        Do("click RightButton SetAxisPositiveState");
        Wait(0.5f);
        Assert.True(Body.velocity.x > 0);
        Assert.True(Find<ParticleSystem>("RightSideParticles").isPlaying && Playing("SideThruster"));
        Do("click RightButton SetAxisNeutralState");
        Wait(0.1f);
        float vx = Body.velocity.x;
        Wait(0.5f);
        Assert.True(Body.velocity.x <= vx);
        Assert.False(Find<ParticleSystem>("RightSideParticles").isPlaying || Playing("SideThruster"));

        float vy = Body.velocity.y;
        // The stop button, on the negative axis, brakes the climb and runs the stop thruster's
        // particles and sound.
        Do("click StopButton SetAxisNegativeState");
        Wait(0.5f);
        Assert.True(Body.velocity.y < vy);
        Assert.True(Find<ParticleSystem>("StopThrusterParticles").isPlaying && Playing("StopThruster"));
    }

    [Fact]
    public void SpeedIsKeptAtTheTopSpeedOfTheUpgradeLevel()
    {
        // Nine thruster levels stored before the level loads give a top speed that the body holds
        // between 185 and 193 after three seconds.
        Storage().addLevelThruster(9);
        Load("Level_Earth");
        Wait(3);
        Assert.InRange(Body.velocity.magnitude, 185, 193);
    }

    [Fact]
    public void DisplayShowsVelocityDistanceMultiplierAndHighScore()
    {
        // The stored high score of 1234 is shown as 1,234, and Distance equals the score. The
        // multiplier is 1 plus score/10000 with two decimals, so a score of 1200 shows x1.12.
        Storage().storeHighScore(1234);
        Load("Level_Earth");
        Wait(2);
        string shown = Output("show");
        int score = GameMaster.gm.getActualScore();
        Assert.InRange(score, 100, (int)Rocket.transform.position.y);
        Assert.Contains("text Velocity: VELOCITY 1000", shown);
        Assert.Contains("text Distance: " + score, shown);
        Assert.Contains("text HighScore: 1,234", shown);
        Assert.Contains(string.Format("text Multiplier: COIN MULTIPLICATOR x{0:0.00}", 1 + score / 10000f), shown);

        // addCoins shows a +40 note that is gone about a second later.
        GameMaster.gm.addCoins(40);
        Assert.Contains("text AddCoins: +40", Output("show"));
        Wait(1.1f);
        Assert.DoesNotContain("AddCoins", Output("show"));
    }

    [Fact]
    public void MultiplierBarStartsAgainPastEachWholeStep()
    {
        Load("Level_Earth");
        Wait(0.1f);
        Rocket.GetComponent<RocketCharacter2D>().enabled = false;
        Image bar = Find<Image>("MultiplierBar");
        // The bar fills by the fraction part of the multiplier, so 1.6 gives 0.6 and 3.25 gives
        // 0.75. At 2.5 the bar is expected to be empty, with a colour the background then shares,
        // and that colour is kept at 3.25.
        PlayerInfoUI.UpdateMultiplikatorBar(1.6f);
        Assert.Equal(0.6f, bar.fillAmount, 2);
        PlayerInfoUI.UpdateMultiplikatorBar(2.5f);
        Assert.Equal(0, bar.fillAmount);
        Color color = bar.color;
        Assert.Equal(color, Find<Image>("MultiplierBarBackground").color);
        PlayerInfoUI.UpdateMultiplikatorBar(3.25f);
        Assert.Equal(0.75f, bar.fillAmount, 3);
        Assert.Equal(color, bar.color);
    }

    [Fact]
    public void ObstacleAreasAreMadeAheadAndFarOnesTakenAway()
    {
        Load("Level_Earth");
        Wait(3);
        // Three seconds in, every obstacle except the launch pad lies between 150 and 1000 high,
        // and some lie above the rocket.
        MoveObstacle[] made = Object.FindObjectsOfType<MoveObstacle>().Where(o => o.tag != "launchpad").ToArray();
        Assert.NotEmpty(made);
        Assert.All(made, o => Assert.InRange(o.transform.position.y, 150, 1000));
        Assert.Contains(made, o => o.transform.position.y > Rocket.transform.position.y);

        // Hovering far to the right brings obstacles past x 60. After moving left, the count may
        // only hold or shrink over the next second, but it never reaches zero.
        HoverAt(300, 100);
        Wait(1);
        Assert.Contains(Object.FindObjectsOfType<MoveObstacle>(), o => o.transform.position.x > 60);
        HoverAt(300, -70);
        Wait(1);
        int count = Object.FindObjectsOfType<MoveObstacle>().Length;
        Wait(1);
        Assert.InRange(Object.FindObjectsOfType<MoveObstacle>().Length, 1, count);

        // At 900 high, all of the first obstacles are far below and must have been destroyed.
        Rocket.transform.position = new Vector3(0, 900);
        Wait(1);
        Assert.All(made, o => Assert.True(o == null));
    }

    [Fact]
    public void EveryObstaclePrefabAppears()
    {
        // Six seconds of flight must bring each of the three obstacle prefabs at least once.
        Load("Level_Earth");
        Wait(6);
        var names = Object.FindObjectsOfType<MoveObstacle>().Select(o => o.name).Distinct().ToArray();
        Assert.Contains("Asteroid(Clone)", names);
        Assert.Contains("Satellite(Clone)", names);
        Assert.Contains("Mine(Clone)", names);
    }

    [Fact]
    public void BoosterFieldShowsTheButtonWhichPushesAndHidesItself()
    {
        // At 1.5 s the accelerator field is red and its button is shown. Clicking Booster hides
        // the button, and the booster particles and sound run a second later and stop within
        // another half second.
        Load("Level_Earth");
        Wait(1.5f);
        Image button = Find<Image>("BoosterButton");
        Assert.True(button.enabled);
        Assert.Equal(new Color(1, 0, 0), Find<SpriteRenderer>("AcceleratorField").color);

        Wait(1);
        Rigidbody2D body = Body;
        body.velocity = Vector2.zero;
        Do("click Rocket Booster");
        Assert.False(button.enabled);
        Wait(1);
        Assert.True(Find<ParticleSystem>("BoosterParticles").isPlaying && Playing("BoosterThruster"));
        Wait(0.5f);
        Assert.False(Find<ParticleSystem>("BoosterParticles").isPlaying || Playing("BoosterThruster"));
    }

    [Fact]
    public void AcceleratorFieldPushesOnce()
    {
        Load("Level_Earth");
        // The accelerator field starts the booster between 0.5 and 1.2 s in and stops it by 2.7 s.
        // Moving the rocket back to 40 does not start it again.
        Wait(0.5f);
        Assert.False(Find<ParticleSystem>("BoosterParticles").isPlaying);
        Wait(0.7f);
        Assert.True(Find<ParticleSystem>("BoosterParticles").isPlaying);
        Wait(1.5f);
        Assert.False(Find<ParticleSystem>("BoosterParticles").isPlaying);
        Rocket.transform.position = new Vector3(0, 40);
        Wait(0.1f);
        Assert.False(Find<ParticleSystem>("BoosterParticles").isPlaying);
    }

    [Fact]
    public void DoubleTapShiftsTheRocket()
    {
        Load("Level_Earth");
        Wait(1);
        // One tap does nothing. Two taps in a row shift the rocket left faster than 5, and two
        // right taps 0.1 s apart cancel the sideways speed.
        Do("tap ShiftLeft");
        Wait(0.5f);
        Assert.Equal(0, Body.velocity.x);
        Do("tap ShiftLeft");
        Do("tap ShiftLeft");
        Assert.True(Body.velocity.x < -5);
        Do("tap ShiftRight");
        Wait(0.1f);
        Do("tap ShiftRight");
        Assert.True(Mathf.Abs(Body.velocity.x) < 0.01f);
    }

    [Fact]
    public void CameraFollowsAndShakesBack()
    {
        Load("Level_Earth");
        Wait(3);
        // The holder stays within 45 below and 20 above the rocket. A Shake with arguments 1 and
        // 0.5 moves the camera off zero, and it is back at zero 0.6 s later.
        Transform holder = GameObject.Find("CameraHolder").transform;
        Assert.InRange(holder.position.y, Rocket.transform.position.y - 45, Rocket.transform.position.y + 20);

        Transform camera = GameObject.Find("Camera").transform;
        Do("click Camera Shake 1 0.5");
        Wait(0.2f);
        Assert.NotEqual(Vector3.zero, camera.localPosition);
        Wait(0.4f);
        Assert.Equal(Vector3.zero, camera.localPosition);
    }
}
