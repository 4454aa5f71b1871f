/*
 * Each physics step reads the attributes from Player anew and pushes the rocket up by the thruster
 * force. While a field is active, it also pushes along that field's direction by the booster
 * force. Then it scales the velocity back to the top speed and passes speed, height and score on
 * to PlayerInfoUI and GameMaster. Move, fed every physics step by Rocket2DUserControl, turns the
 * signs of its inputs into side and stop forces and switches the matching particles and sounds.
 */
using UnityEngine;

/// <summary>
/// Flies the rocket: the main thruster burns the whole flight, the side and stop thrusters follow the
/// input that Rocket2DUserControl hands on, and an accelerator field pushes until deactivated. Each
/// physics step reports velocity, height, score and coin multiplier. Disabled, it does nothing.
/// </summary>
[RequireComponent(typeof(Player))]
public class RocketCharacter2D : MonoBehaviour {
    private Player player;
    private Rigidbody2D rb;
    private AudioManager audioManager;

    /// <summary>
    /// Set by activateAcceleratorField and cleared only by deactivateAcceleratorField. The
    /// direction is kept exactly as given, so its length scales the push.
    /// </summary>
    private bool acceleratorActive;
    private Vector2 acceleratorDirection;
    /// <summary>
    /// The best height so far. It starts at 0, so a flight that never rises above 0 scores 0.
    /// </summary>
    private float highestHeight;

    void Awake() {
        player = GetComponent<Player>();
        rb = GetComponent<Rigidbody2D>();
    }

    void Start() {
        // Read in Start, after the scene's Awake calls, by which time AudioManager's Awake has set
        // its instance.
        audioManager = AudioManager.instance;
    }

    void FixedUpdate() {
        PlayerAttributes attributes = player.getPlayerAttributes();
        rb.AddForce(Vector2.up * attributes.thrusterForce);
        player.playThrusters();
        audioManager.PlaySound("Thruster");

        if (acceleratorActive) {
            rb.AddForce(acceleratorDirection * attributes.boosterForce);
            player.playBooster();
            audioManager.PlaySound("BoosterThruster");
        }

        // Only the speed is capped and the direction is kept. With a top speed of 100, a velocity
        // of (80, 90), whose speed is about 120.4, becomes about (66.4, 74.7).
        if (rb.velocity.magnitude > attributes.topSpeed) {
            rb.velocity = rb.velocity.normalized * attributes.topSpeed;
        }
        reportFlight();
    }

    /// <summary>
    /// Horizontal pushes sideways with the side booster; vertical below 0 is the stop thruster.
    /// </summary>
    public void Move(float horizontal, float vertical) {
        PlayerAttributes attributes = player.getPlayerAttributes();
        if (horizontal < 0) {
            player.stopRightSideBooster();
            player.playLeftSideBooster();
        } else if (horizontal > 0) {
            player.StopLeftSideBooster();
            player.playRightSideBooster();
        } else {
            player.StopLeftSideBooster();
            player.stopRightSideBooster();
            audioManager.StopSound("SideThruster");
        }
        if (horizontal != 0) {
            rb.AddForce(Vector2.right * horizontal * attributes.sideBooster);
            audioManager.PlaySound("SideThruster");
        }

        if (vertical < 0) {
            // The stop thruster pushes down with the same force the main thruster pushes up with
            // each step, so the two cancel and only gravity slows the rocket.
            rb.AddForce(Vector2.up * -attributes.thrusterForce);
            player.playStopBooster();
            audioManager.PlaySound("StopThruster");
        } else {
            player.stopStopBooster();
            audioManager.StopSound("StopThruster");
        }
    }

    public void activateAcceleratorField(Vector2 direction) {
        acceleratorDirection = direction;
        acceleratorActive = true;
    }

    public void deactivateAcceleratorField() {
        acceleratorActive = false;
        player.stopBooster();
        audioManager.StopSound("BoosterThruster");
    }

    /// <summary>
    /// A disabled rocket ignores shifts, just as Unity skips FixedUpdate on a disabled component.
    /// The impulse changes velocity by sideBooster over mass: 1000 over the host's mass of 100 adds
    /// 10 units/s sideways.
    /// </summary>
    public void shift(Direction direction) {
        if (!enabled) {
            return;
        }
        Vector2 side = direction == Direction.LEFT ? Vector2.left : Vector2.right;
        rb.AddForce(side * player.getPlayerAttributes().sideBooster, ForceMode2D.Impulse);
    }

    private void reportFlight() {
        float height = transform.position.y;
        if (height > highestHeight) {
            highestHeight = height;
        }
        PlayerInfoUI.UpdateVelocityUI(rb.velocity.magnitude);
        PlayerInfoUI.UpdateDistanceUi(height);
        // The score uses the highest height, truncated to an int, but the multiplier uses the
        // current height. With a level height of 10000, a rocket at 2500 gets 1 + 2500/10000 =
        // 1.25.
        GameMaster.gm.setActualScore((int)highestHeight);
        GameMaster.gm.setCoinMultiplier(1 + height / GameMaster.gm.getLevelHeight());
    }
}
