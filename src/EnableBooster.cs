/*
 * Turns on the Image of the object tagged BoosterButton when a collider with a Player component
 * enters this object's 2D trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnableBooster : MonoBehaviour {
    Image boosterButton;
    // Use this for initialization
    void Start () 
    {
        boosterButton = GameObject.FindGameObjectWithTag("BoosterButton").GetComponent<Image>();
	}

    private void OnTriggerEnter2D(Collider2D coll)
    {
        Player plyr = coll.gameObject.GetComponent<Player>();
        if(plyr != null)
        {
            boosterButton.enabled = true;
        }
    }
}
