/*
 * Draws collectible items toward this object while they are inside its circle trigger. The trigger
 * radius comes from the player's itemPullRadius unless hardValues keeps the inspector value.
 */
using UnityEngine;

public class ItemPuller : MonoBehaviour {
    [SerializeField]
    private float radius = 5f;

    [SerializeField]
    private float movementSpeed = 1f;
    
    [SerializeField]
    private bool hardValues = false;

    private bool moveItem = false;
    private Rigidbody2D rbItem;

    void Start() {
        if (!hardValues) {
            radius = GameMaster.gm.getActualPlayerAttributes().itemPullRadius;
            if (radius == 0) {
                // A pull radius of zero disables the puller entirely.
                this.gameObject.SetActive(false);
            }
        }
        gameObject.GetComponent<CircleCollider2D>().radius = radius;
    }
    
    
    void OnTriggerEnter2D(Collider2D coll) {
        Item item = coll.gameObject.GetComponent<Item>();
        if (item != null) {
            rbItem = item.gameObject.GetComponent<Rigidbody2D>();
            // Only the most recently entered item is tracked. Any item leaving clears moveItem,
            // which stops the pull.
            moveItem = true;
        }
    }

    void OnTriggerExit2D(Collider2D coll) {
        Item item = coll.gameObject.GetComponent<Item>();
        if (item != null) {
            rbItem = item.gameObject.GetComponent<Rigidbody2D>();
            moveItem = false;
        }
    }

    void FixedUpdate() {
        if (!moveItem || rbItem == null) {
            return;
        }
        Vector2 fromPosition = transform.position;
        Vector2 toPosition = rbItem.position;

        float act = movementSpeed * Time.fixedDeltaTime;
        // Moves the item by a fixed fraction of the gap each step; speed 1 with a 0.02 s step
        // closes 2% of the distance.
        Vector2 movePosition = Vector2.Lerp(toPosition, fromPosition, act);
        rbItem.MovePosition(movePosition);
    }
}
