/*
 * A one-shot trigger. The first Player that enters it gets acceleratorField with the serialized
 * direction, a sound plays, and the sprite turns red.
 */
using UnityEngine;

public class Beschleunigungsfeld : MonoBehaviour {

    [SerializeField]
    private Vector2 direction = Vector2.up;

    /// <summary>
    /// Once set, this stays true, so any later contact with a Player does nothing.
    /// </summary>
    private bool wasActivated = false;

    private void OnTriggerEnter2D(Collider2D coll) {
        if (!wasActivated) {
            Player player = coll.gameObject.GetComponent<Player>();
            if (player != null) {
                //das Feld einschalten
                player.acceleratorField(direction);
                AudioManager.instance.PlaySound("Spawn"); //sound
                wasActivated = true;
                //Das Feld rot machen
                SpriteRenderer sr = this.gameObject.GetComponent<SpriteRenderer>();
                sr.color = new Color(1f, 0f, 0f, 1f);
            }
        }
    }
}
