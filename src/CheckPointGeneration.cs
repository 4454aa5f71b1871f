/*
 * Places checkpoint prefabs as children at this object's x in two passes. The first pass starts at
 * minHeight and steps by minHeight; after every fifth checkpoint the step becomes half the current
 * height. With the defaults that gives 50 to 250, then 375 to 875 in steps of 125, then steps of
 * 437 from 1312. The second pass adds ten checkpoints from 1000 to 5500, 500 apart.
 */
using UnityEngine;

public class CheckPointGeneration : MonoBehaviour {

    [SerializeField]
    private Transform checkPointPrefab;
    [SerializeField]
    private int minHeight = 50; //50
    [SerializeField]
    private int maxHeight = 10000; //10000

	// Use this for initialization
	void Start () {
        int counter = 0;
        // minHeight must be above zero; at zero the step stays zero and the loop never ends.
        int i = minHeight;        
        Vector3 parentPosition = transform.position;

        //CheckPoints in einem regelmäßigen Abstand erstellen
        for (int heigth = minHeight; heigth <= maxHeight; ) {
            Vector3 childPosition = new Vector3(parentPosition.x, heigth, 0);
            Transform tmp = Instantiate(checkPointPrefab, childPosition, transform.rotation);
            tmp.parent = this.transform;
            counter++;
            if (counter == 5) {
                i = heigth / 2;
                heigth = heigth + i;
                counter = 0;
            } else {
                heigth = heigth + i;
            }
        }

        //Wenn der Spieler failt dann wird er auf den Checkpoints im Tutorial respawnt
        for (int heigth = 1000; heigth < 1000 + 10 * 500; heigth += 500) {
            Vector3 childPosition = new Vector3(parentPosition.x, heigth, 0);
            Transform tmp = Instantiate(checkPointPrefab, childPosition, transform.rotation);
            tmp.parent = this.transform;
        }
    }
}
