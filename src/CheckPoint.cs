/*
 * A checkpoint that tracks the player sideways and pays coins when touched. Once a second it moves
 * to the player's x and z but keeps its own height. When a Player enters it, it pays its height
 * rounded to the nearest 100, spawns two particle bursts, plays a sound and removes itself after
 * 0.1 seconds.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour {

    [SerializeField]
    private Transform pickUpParticle;
    private GameObject _player;
    [SerializeField]
    private string soundname = "ItemPick";


	// Use this for initialization
	void Start () {
        InvokeRepeating("checkPosition", 0f, 1f); //führt alle 1 sek checkPosition auf
        // Looked up once here; if no object has the Player tag, _player stays null and
        // checkPosition never moves the checkpoint.
        _player = GameObject.FindGameObjectWithTag("Player");
    }

    private void OnTriggerEnter2D(Collider2D coll) {
        Player player = coll.gameObject.GetComponent<Player>();
        if (player != null) {

            int num = roundTo100((int)transform.position.y);
            GameMaster.gm.addCoins(num);
            //Partikeleffekt beim errreichen an den Checkpoints
            Transform clone1 = Instantiate(pickUpParticle, transform.position, pickUpParticle.rotation);
            Transform clone2 = Instantiate(pickUpParticle, transform.position, pickUpParticle.rotation);
            Quaternion q = clone2.transform.rotation;
            // Flipping the sign of the x component turns the second burst differently from the
            // first.
            q.x = q.x * -1;
            clone2.rotation = q;

            AudioManager.instance.PlaySound(soundname); //sound
            Destroy(clone1.gameObject, 3);
            Destroy(clone2.gameObject, 3);
            Destroy(this.gameObject, 0.1f);
        }
    }

    private void checkPosition() {
        //falls der Player noch nicht gesetzt wurde dann nichts machen
        if (_player == null)
            return;

        Vector3 myPosition = transform.position;
        Vector3 playerPosition = _player.transform.position;
        // Only the height is kept; x and z come from the player.
        playerPosition.y = myPosition.y;
        transform.position = playerPosition;
    }

    /// <summary>
    /// Integer division rounds half up for positive heights: 149 gives 199/100*100 = 100, and 150
    /// gives 200.
    /// </summary>
    private int roundTo100(int num) {
        return ((num + 50) / 100) * 100;
    }

}
