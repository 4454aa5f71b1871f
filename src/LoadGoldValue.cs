/*
 * Shows the stored coin count with group separators, first at Start and then every second after a
 * 2 s delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadGoldValue : MonoBehaviour {
    
    void Start() {
        UpdateValue();
        // The string passed to InvokeRepeating must match the method name exactly.
        InvokeRepeating("UpdateValue", 2f, 1);
    }

    public void UpdateValue() {
        Text goldText = this.gameObject.GetComponent<Text>();
        goldText.text = string.Format("{0:N0}", DataStorage.data.getCoins()) ;
    }
}
