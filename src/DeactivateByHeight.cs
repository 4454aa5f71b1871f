/*
 * Once a second, after a five-second delay, compares the active rocket's height with
 * deactivateHeight. It deactivates every child of this object at or above that height and
 * reactivates them below it.
 */
using UnityEngine;

public class DeactivateByHeight : MonoBehaviour {

    [SerializeField]
    private int deactivateHeight = 200;

    private Transform player;

	void Start () {
        InvokeRepeating("checkDeactivate", 5, 1); // 5 seconds pass, then invoke
        player = GameMaster.gm.getActiveRocket().transform;
    }

    private void checkDeactivate()
    {
        // Skips the check once the rocket's transform has been destroyed.
        if (player == null) { return; }

        if (player.transform.position.y >= deactivateHeight)
        {
            foreach (Transform child in transform)
            {
                child.gameObject.SetActive(false);
            }
        }
        else
        {
            foreach (Transform child in transform)
            {                
                child.gameObject.SetActive(true);
            }
        }
    }
}
