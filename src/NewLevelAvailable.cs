/*
 * After three seconds it clears GameMaster's start flag and destroys this notice's own game
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NewLevelAvailable : MonoBehaviour {
	[SerializeField]
	private Text text = null;

	// Use this for initialization
	void Start () {
		StartCoroutine(ShowText3Sec());
	}

	IEnumerator ShowText3Sec() {
		yield return new WaitForSeconds(3.0f);
		GameMaster.start = false;
		Destroy(gameObject);
	}
}
