/*
 * Fills the game-over screen with the run's score, the stored high score and the session coins,
 * and handles its buttons. Quit and Upgrade save and open the upgrade menu, Retry saves and
 * restarts the level, and Revive resumes the run without saving. Pressing Escape after the game
 * has ended acts like Upgrade.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOveUI : MonoBehaviour {
    AudioManager audioManager;
    [SerializeField]
    Text highScore, allTimehighScore, coins;
    [SerializeField]
    GameObject revieveButton;
    
    [SerializeField]
    string buttonPress = "ButtonPress";

    void Start() {
        audioManager = AudioManager.instance;
        if (audioManager == null) {
            Debug.LogError("GM: No AudioManager found in Scene");
        }
        reloadUi();
    }

    public void reloadUi() {
        // N0 adds group separators and no decimals; for example, 12345 becomes "12,345" under an
        // English culture.
        highScore.text = string.Format("{0:N0}", GameMaster.gm.getActualScore());
        allTimehighScore.text = string.Format("{0:N0}", DataStorage.data.getHighScore());
        coins.text = string.Format("{0:N0}", GameMaster.gm.getSessionCoins());
    }

    void Update()
    {
        // Acts only after the game has ended, so Escape during play stays with FollowCamera's kill
        // handler.
        if (Input.GetKeyDown(KeyCode.Escape) && GameMaster.gm.getGameEnded()) {
            Upgrade();
        }
    }

    public void Quit() {
        GameMaster.gm.setNeutralState();
        GameMaster.gm.saveGame();
        
        audioManager.PlaySound(buttonPress);
        ApplicationModel.StartUpgradeMenu();
    }

    public void Retry() {
        GameMaster.gm.saveGame();
        GameMaster.gm.setNeutralState();
        audioManager.PlaySound(buttonPress);
        ApplicationModel.StartLevel();
        this.gameObject.SetActive(false);
    }
    
    public void Revive() {
        GameMaster.gm.setNeutralState();
        audioManager.PlaySound(buttonPress);
        this.gameObject.SetActive(false);
        GameMaster.gm.resume();
        // Takes one stored revive. saveGame is not called here, so the run's score and coins are
        // written only by a later Quit, Retry or Upgrade.
        DataStorage.data.subRevieves(1);
    }

    public void Upgrade() {
        GameMaster.gm.saveGame();
        GameMaster.gm.setNeutralState();
        audioManager.PlaySound(buttonPress);
        ApplicationModel.StartUpgradeMenu();
    }

    public void enableRevieveButton(bool enable) {
        revieveButton.SetActive(enable);
    }
}
