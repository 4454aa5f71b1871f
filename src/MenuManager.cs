/*
 * Controls the main menu. Escape closes one open dialog or, with none open, quits the application.
 * The buttons load the Earth level scene by name and open or close the info dialog.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class MenuManager : MonoBehaviour
{
    [SerializeField] private RectTransform[] dialogs;
    
    [SerializeField]
    private RectTransform infoDialog;
    [SerializeField]
    private Text infoDialogMsg;

    private AudioManager audioManager;

    [SerializeField]
    string pressButtonSound = "ButtonPress";

    // Start is called before the first frame update
    void Start() {
        audioManager = AudioManager.instance;
        if (audioManager == null) {
            Debug.LogError("error no Audiomanager ");
        }
    }

    private void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // Checks dialogs in array order and closes only the first active one per press, so
            // stacked dialogs need several presses.
            foreach (var dialog in dialogs) {
                if (dialog.gameObject.activeSelf) {
                    dialog.gameObject.SetActive(false);
                    return;
                }
            }

            Debug.Log("Quit");
            Application.Quit();
        }
        

        return;
    }

    void StartLevel(string levelId) {
        audioManager.PlaySound(pressButtonSound);
        // levelId must name a scene included in the build settings.
        UnityEngine.SceneManagement.SceneManager.LoadScene(levelId);
    }

    public void StartLevelEarth() {
        StartLevel(Constants.levelEarth);
    }
    


    public void showInfoDialog(string message) {
        // Opening the dialog plays no sound, while closeInfoDialog does.
        infoDialog.gameObject.SetActive(true);
        infoDialogMsg.text = message;
    }

    public void closeInfoDialog() {
        audioManager.PlaySound(pressButtonSound);
        infoDialog.gameObject.SetActive(false);
    }

    public void Exit() {
        Application.Quit();
    }
}
