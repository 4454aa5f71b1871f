/*
 * Runs one play session. It holds the static singleton other scripts reach through gm, enables the
 * chosen rocket, and keeps the session's score and coins. KillPlayer records the height, spawns
 * the explosion and starts EndGame. After a delay, EndGame swaps the HUD for the game-over screen,
 * may show an interstitial ad and sets the revive button. resume restarts the rocket and marks the
 * revive as used, and saveGame writes the die count, score and session coins to DataStorage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class GameMaster : MonoBehaviour {
    /// <summary>
    /// Set in Awake from the object tagged "GM", and only while it is still null.
    /// </summary>
    public static GameMaster gm;
    public static bool start = true;
    int actualScore;
    int sessionCoins;
    float lastHeight;
    
    [SerializeField]
    float multiplikator;
    [SerializeField]
    Transform playerPrefab;
    [SerializeField]
    Transform particlespawnPrefab;

    [SerializeField]
    GameObject cameraHolder;

    [SerializeField]
    CameraShake cameraShake;

    [SerializeField]
    GameObject gameOverUI;

    [SerializeField]
    GameObject playerInfoUI;

    [SerializeField]
    GameObject mobileControl;

    public float levelHeight;

    [SerializeField]
    GameObject[] rockets;
    GameObject activeRocket;
    
    AudioManager audioManager;
    AdMobService admobService;
    string startTime;
    private bool gameEnded;
    /// <summary>
    /// Set by resume. Once true, enableRevieve hides the revive button, so this flag allows one
    /// revive per scene.
    /// </summary>
    public bool revieved;

    private int startMultiplicator;
    private float multiVal;

    public Transform obsActivatorPref;
    
    private PlayerAttributes atr;
    private bool askDbIsLevelEnabled;

    public bool getGameEnded() {
        return gameEnded;
    }

    void Awake() {
        if (gm == null) {
            // Awake runs before other objects' Start, so FollowCamera can read getActiveRocket
            // there.
            gm = GameObject.FindGameObjectWithTag("GM").GetComponent<GameMaster>();
        }

        Application.targetFrameRate = 300;
        initPlayer();
    }

    void Start() {
        if (cameraShake == null) {
            Debug.LogError("No CameraShake in GameMaster");
        }

        audioManager = AudioManager.instance;
        if (audioManager == null) {
            Debug.LogError("GM: No AudioManager found in Scene");
        }

        actualScore = 0;
        sessionCoins = 0;
        admobService = this.gameObject.GetComponent<AdMobService>();
        startTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        setNeutralState();

        startMultiplicator = DataStorage.data.getMultiplicatorLevel();
        // This bonus is added to every coin multiplier; level 3 gives 0.3.
        multiVal = 0.1f * startMultiplicator;
    }

    private void initPlayer() {
        // Only rocket0 selects a rocket here; any other id leaves activeRocket unset.
        if (ApplicationModel.rocketId == Constants.RocketIDs.rocket0) {
            activeRocket = rockets[0];
        }

        activeRocket.SetActive(true);
        foreach (var rocket in rockets) {
            if (rocket.activeSelf == false) {
                // Each rocket left disabled is destroyed after one second, so only the chosen one
                // remains.
                Destroy(rocket, 1);
            }
        }
    }

    public GameObject getActiveRocket() {
        return activeRocket;
    }

    public IEnumerator EndGame(float secToWait) {
        // Set before the wait, so the Escape handlers switch to game-over behaviour at once.
        gameEnded = true;
        audioManager.StopSound("Thruster");

        yield return new WaitForSeconds(secToWait);
        gameOverUI.SetActive(true);
        gameOverUI.GetComponent<GameOveUI>().reloadUi();
        playerInfoUI.SetActive(false);
        mobileControl.SetActive(false);
        setNeutralState();

        if (checkShowInterstitial()) {
            StartCoroutine(showInterstitial());
        }

        // Passes false, so the button shows only when stored revives remain and revieved is still
        // false.
        enableRevieve(false);
    }

    public void enableRevieve(bool adRevieve) {
        if (revieved) {
            gameOverUI.GetComponent<GameOveUI>().enableRevieveButton(false);
            return;
        }

        if (DataStorage.data.getRevieves() > 0 || adRevieve) {
            gameOverUI.GetComponent<GameOveUI>().enableRevieveButton(true);
        } else {
            gameOverUI.GetComponent<GameOveUI>().enableRevieveButton(false);
        }
    }

    bool checkShowInterstitial() {
        // Runs of 8000 or more always show an ad. Below that, Random.Range(0, 100) yields 0 to 99,
        // so the check under 50 succeeds half the time.
        if (actualScore >= 8000) {
            return true;
        }
        if (UnityEngine.Random.Range(0, 100) < 50) {
            return true;
        }

        return false;
    }

    IEnumerator showInterstitial() {
        yield return new WaitForSeconds(0.2f);
        admobService.ShowInterstial();
         setNeutralState();
    }

    public void setNeutralState() {
        GameObject[] buttons = GameObject.FindGameObjectsWithTag("ControlButton");
        foreach (GameObject btn in buttons) {
            var buttonHandler = btn.GetComponent<ButtonHandler>();
            buttonHandler.SetAxisNeutralState();
        }
    }

    public void EndGame() {
        StartCoroutine(EndGame(1f));
    }

    public static void KillPlayer(Player player) {
        Vector2 playerPosition = player.transform.position;
        gm.setLastHeight(playerPosition.y);
        AudioManager.instance.PlaySound("Explosion");
        // The explosion clone is removed after 3 s. The EndGame coroutine runs on the singleton,
        // not on the player object.
        Transform clone = Instantiate(player.ExplosionEffect, player.transform.position, player.transform.rotation);
        Destroy(clone.gameObject, 3);
        gm.EndGame();
        player.stopPlayer();
    }

    public void resume() {
        activeRocket.GetComponent<Player>().startPlayer();
        playerInfoUI.SetActive(true);
        mobileControl.SetActive(true);
        // Marks the revive as spent, which enableRevieve checks first.
        revieved = true;
    }

    public void saveGame() {
        DataStorage.data.addDieCounter();
        DataStorage.data.storeHighScore(actualScore);
        DataStorage.data.addsCurrentCoins(sessionCoins);
    }

    public PlayerAttributes getActualPlayerAttributes() {
        if (atr == null) {
            // Loaded from DataStorage on the first call and then reused from the cache.
            atr = DataStorage.data.getPlayerAttributes();
        }
        return atr;
    }

    public void setActualScore(int score) {
        this.actualScore = score;
    }

    public int getActualScore() {
        return actualScore;
    }

    public void setCoinMultiplier(float mutli) {
        // Adds the stored multiplicator bonus: mutli 1.0 at level 3 gives 1.3, which is shown on
        // the HUD bar.
        multiplikator = mutli + multiVal;
        PlayerInfoUI.UpdateMultiplikatorBar(multiplikator);
        PlayerInfoUI.UpdateCoinUi(sessionCoins);
    }

    public float getMulti() {
        return multiplikator;
    }

    public void addCoins(int value) {
        this.sessionCoins += value;
        PlayerInfoUI.UpdateCoinUi(sessionCoins);
        PlayerInfoUI.UpdateAddCoinUi(value);
    }
    
    public static PlayerAttributes initPlayerAttributes() {
        AbstractRocket rocket = new SpaceShuttle();
        // Builds the attributes from the first entry of each SpaceShuttle table.
        return new PlayerAttributes(rocket.TopSpeeds[0], rocket.ThrusterForces[0], rocket.BoosterForces[0], rocket.SideThrusterForces[0], rocket.ItemPullRadius[0]);
    }

    public float getLevelHeight() {
        return levelHeight;
    }

    public void setLastHeight(float setLastHeight) {
        this.lastHeight = setLastHeight;
    }

    public int getSessionCoins() {
        return sessionCoins;
    }
}
