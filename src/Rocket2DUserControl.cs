using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Reads the mobile buttons' axes each frame and hands them to RocketCharacter2D each physics step.
/// </summary>
[RequireComponent(typeof(RocketCharacter2D))]
public class Rocket2DUserControl : MonoBehaviour {
    private RocketCharacter2D character;
    private float horizontal;
    private float vertical;

    void Awake() {
        character = GetComponent<RocketCharacter2D>();
    }

    void Update() {
        horizontal = CrossPlatformInputManager.GetAxis("Horizontal");
        vertical = CrossPlatformInputManager.GetAxis("Vertical");
    }

    void FixedUpdate() {
        character.Move(horizontal, vertical);
    }
}
