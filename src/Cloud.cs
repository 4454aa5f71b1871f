using UnityEngine;

public class Cloud : MonoBehaviour {
    [SerializeField]
    private float speed = 1;
    private float rndSpeed = 1;

    // Use this for initialization
    void Start () {
        //random direction
        rndSpeed = Random.Range(-1f, 1f);
        // Half of the clouds get speed zero and stay put; the rest drift along local right at a
        // random signed fraction of speed.
        int dir = Random.Range(0, 100);
        if (dir < 50) {
            rndSpeed = 0;
        }
    }

	// Update is called once per frame
	void Update () {
        transform.position += transform.right * speed * rndSpeed * Time.deltaTime;
    }
}
