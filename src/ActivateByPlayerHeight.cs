using UnityEngine;
public class ActivateByPlayerHeight : MonoBehaviour {
	
	private Transform player;
	[SerializeField]
	private GameObject[] toActivate;
	[SerializeField]
	private int activateHeight = 1000;
	
	// Use this for initialization
	void Start () {
		//Überprüfe ob der Player gesetzt werden kann
		InvokeRepeating("checkActivate", 5, 1f); //föhrt alle 1 sek checkActivate auf
		player = GameMaster.gm.getActiveRocket().transform;
		
		//Verstecke alle
		foreach(GameObject go in toActivate){
			// Everything starts hidden to cover the 5 s before the first check.
			go.SetActive(false);
		}
	}
	
	/// <summary>
	/// Runs once per second; objects show at or above activateHeight and hide again below it.
	/// </summary>
	private void checkActivate(){
		//falls der Player noch nicht gesetzt wurde dann nichts machen
		if(player == null)
			return;
		
		//Überprüfe ob der Wert überschritten ist
		if(player.transform.position.y >= activateHeight){
			foreach(GameObject go in toActivate){
				go.SetActive(true);
			}
		}else{
			foreach(GameObject go in toActivate){
				go.SetActive(false);
			}
		}
	}
}
