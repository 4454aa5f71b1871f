/*
 * Every 0.5 s, starting 5 s after Start, it checks the active rocket's height. The first time the
 * rocket is between activateHeight and 600 above it, the target is shown and, 0.1 s later, moved
 * to 120 units above activateHeight at the rocket's x. Past that band the target is hidden, and
 * wasActive keeps it from showing again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlanetActivater : MonoBehaviour {

	
	[SerializeField]
	private int activateHeight = 1000;

	private int deactiveHeight;
	
	private Transform player;

	[SerializeField]
	private GameObject toActivate;

	private bool wasActive;
	

	// Use this for initialization
	void Start () {
		InvokeRepeating("checkActivate", 5, 0.5f);
		player = GameMaster.gm.getActiveRocket().transform;
		deactiveHeight = activateHeight + 600;
	}

	private void checkActivate() {
		if (player != null) {
			if (player.transform.position.y >= activateHeight && player.transform.position.y <= deactiveHeight && !toActivate.activeSelf && !wasActive) {
				Vector3 newPos = player.transform.position;

				newPos.y = activateHeight;
				newPos.y += 120;
				newPos.z = toActivate.transform.position.z;

				toActivate.SetActive(true);
				toActivate.GetComponent<SpriteRenderer>().enabled = true;
				StartCoroutine(setPosition(newPos));
				wasActive = true;
			}
			if (player.transform.position.y > deactiveHeight) {
				toActivate.SetActive(false);
			}
		}
	}

	IEnumerator setPosition(Vector3 pos) {
		yield return new WaitForSeconds(0.1f);
		toActivate.transform.position = pos;
	}
}
