/*
 * Debug menu that changes the stored coin and diamond totals from two text fields. Add, set and
 * subtract each apply only the fields that are not empty, then clear both fields and refresh the
 * coin display. DeleteDB wipes all PlayerPrefs and shows a toast panel for four seconds. Escape
 * goes back to the upgrade menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CheatMenuManager : MonoBehaviour {

    [SerializeField]
    private InputField coinsInput;
    [SerializeField]
    private InputField DiamondsInput;
    [SerializeField]
    private LoadGoldValue CoinsOutput;
    [SerializeField]
    private RectTransform toastDialog;

    //Zurück zum Menu starten
    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            ApplicationModel.StartUpgradeMenu();
        }
    }

    public void DeleteDB() {
        //Database bereinigen
        PlayerPrefs.DeleteAll();

        // Refreshing after the wipe makes the coin display show the cleared value right away.
        updateUI();
        showToast();
    }

    private void updateUI() {
        //eingabe löschen damit kein Restwert drinnen steht
        coinsInput.text = string.Empty;
        DiamondsInput.text = string.Empty;

        //Output aktualisieren
        CoinsOutput.UpdateValue();
    }

    public void AddInDb() {
        //gib mir die Eingabe des users
        string coins = coinsInput.text;
        string diamonds = DiamondsInput.text;

        // An empty field is skipped, so one currency can be changed without touching the other.
        if (!coins.Equals(string.Empty)) {
            DataStorage.data.addsCurrentCoins(DataStorage.IntParseFast(coins));
        }
        if (!diamonds.Equals(string.Empty)) {
            DataStorage.data.addsCurrentDiamonds(DataStorage.IntParseFast(diamonds));
        }

        updateUI();

    }

    public void SetInDB() {
        //gib mir die Eingabe des users
        string coins = coinsInput.text;
        string diamonds = DiamondsInput.text;

        if (!coins.Equals(string.Empty)) {
            DataStorage.data.setCurrentCoins(DataStorage.IntParseFast(coins));
        }
        if (!diamonds.Equals(string.Empty)) {
            DataStorage.data.setCurrentDiamonds(DataStorage.IntParseFast(diamonds));
        }
        updateUI();

    }

    public void SubInDb() {
        //gib mir die Eingabe des users
        string coins = coinsInput.text;
        string diamonds = DiamondsInput.text;

        if (!coins.Equals(string.Empty)) {
            DataStorage.data.subCurrentCoins(DataStorage.IntParseFast(coins));
        }
        if (!diamonds.Equals(string.Empty)) {
            DataStorage.data.subCurrentDiamonds(DataStorage.IntParseFast(diamonds));
        }

        updateUI();

    }

    private void showToast() {
        //UI anzeigen blockt die Eingabe von anderen Buttons wegen des Panels
        toastDialog.gameObject.SetActive(false);
        toastDialog.gameObject.SetActive(true);
        StartCoroutine(closeToast());
    }

    /// <summary>
    /// Hides the panel after four seconds, which makes the buttons under it usable again.
    /// </summary>
    IEnumerator closeToast() {
        yield return new WaitForSeconds(4);
        toastDialog.gameObject.SetActive(false);
    }

}
