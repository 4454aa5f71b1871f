/*
 * Hides this dialog's own game object when its close button is used.
 */
using UnityEngine;

public class InfoDialog : MonoBehaviour {
    

    public void CloseInfoDialog() {
        this.gameObject.SetActive(false);
    }
}
