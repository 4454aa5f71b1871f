using UnityEngine;

public class CheckRewarded : MonoBehaviour {
    [SerializeField]
    private AdMobService ad;
    [SerializeField]
    private GameObject rewVideoBtn;

    void Start() {
        // Polls once per second from 2 s; while a video is loaded the button shows and the reward
        // is re-armed.
        InvokeRepeating("UpdateValue", 2, 1f); //führt alle 1 sek UpdateValue auf
    }

    private void UpdateValue() {
        if(ad != null) {
            //wenn reward Video geladen ist den Button anzeigen
            if (ad.isRewardedVideoLoaded()) {
                ad.setGetDiamonds(true);
                rewVideoBtn.SetActive(true);
            } else {
                rewVideoBtn.SetActive(false);
            }
        }
    }
}
