/*
 * Drives the in-run HUD: velocity, distance, landing countdown, coins, coin gains, high score, a
 * log line and a coin-multiplier bar. Awake finds one instance by tag and keeps it in a static
 * field. Static Update methods forward to private instance methods, so other code can update the
 * HUD without holding a reference. Only the velocity and distance updaters check for a missing
 * instance; the rest assume Awake has already run. The multiplier bar remembers the value at its
 * last reset to work out its fill and when to change colour.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PlayerInfoUI : MonoBehaviour {

    public static PlayerInfoUI playerInfoUI;

    [SerializeField]
    private Text tv_velocity;

    [SerializeField]
    private Text tv_multi;

    [SerializeField]
    private Image img_multi;

    [SerializeField]
    private Image img_multibg;

    [SerializeField]
    private Text tv_distance;

    [SerializeField]
    private Text tv_landCountDown;

    
    [SerializeField]
    private Text tv_coins;

    [SerializeField]
    private Text tv_addcoins;

    [SerializeField]
    private Text tv_highscore;

    [SerializeField]
    private Text tv_log;

    PlayerAttributes playerAttributes;


    private float lastMultiplikator;

    // Use this for initialization
    void Awake () {
        // Only the first Awake assigns the field, and it takes the object tagged PlayerInfoUI,
        // which need not be the one running this Awake.
        if (playerInfoUI == null) {
            playerInfoUI = GameObject.FindGameObjectWithTag ("PlayerInfoUI").GetComponent<PlayerInfoUI>();
        } 
    }

    //UI INIT

    void Start () {
        UpdateHighScore (DataStorage.data.getHighScore());
        playerAttributes = (PlayerAttributes)GameMaster.gm.getActualPlayerAttributes().Clone();
    }


    
    //UI MANAGMENT

    //Velocity

    public static void UpdateVelocityUI(float velocity){
        if (playerInfoUI != null) {
            playerInfoUI._UpdateVelocityUI (velocity);
        }
    }

    private void _UpdateVelocityUI(float velocity){
        // The cast truncates before the multiply, so 12.7 becomes 12 and then 120, and the shown
        // value moves in steps of ten.
        int i = ((int) velocity)*10;
        tv_velocity.text = Resources.res.GetWord("VELOCITY") + " " + i;
    }


    //Distance

    public static void UpdateDistanceUi(float distance){
        if (playerInfoUI) {
            playerInfoUI._UpdateDistanceUi (distance);
        }
    }

    private void _UpdateDistanceUi(float distance){
        // N0 formats with the current culture's thousands separator and no decimals, so 12345.9
        // becomes 12345 and shows as "12,345" in en-US.
        tv_distance.text = string.Format ("{0:N0}", (int)distance);
    }


    //LandCountDown

    public static void UpdateLandCountDownUi(int countdown){
        playerInfoUI._UpdateLandCountDownUi (countdown);
    }

    private void _UpdateLandCountDownUi(int countdown){
        // While the label is disabled the countdown is not written, so it still shows an older
        // value when it is enabled again.
        if (tv_landCountDown.enabled) {
            tv_landCountDown.text = "" + countdown;
        }
    }


    //Coins

    public static void UpdateCoinUi(int coins){
        playerInfoUI._UpdateCoinUi (coins);
    }

    private void _UpdateCoinUi(int coins){
        tv_coins.text = string.Format ("{0:N0}", coins);
    }


    //Additional Coins

    public static void UpdateAddCoinUi(int coins){
        playerInfoUI._UpdateAddCoinUi (coins);
    }

    private void _UpdateAddCoinUi(int coins){
        tv_addcoins.gameObject.SetActive (true);
        tv_addcoins.text = "+" + coins;
        // Each call starts its own one-second timer, so an earlier timer can hide a newer popup
        // before that popup has been shown for a full second.
        StartCoroutine(disableAddCoinUI());
    }

    private IEnumerator disableAddCoinUI() {
        yield return new WaitForSeconds(1);
        tv_addcoins.gameObject.SetActive (false);
    }

    //Log

    public static void UpdateLog(string log){
		playerInfoUI._UpdateLog (log);
	}

	private void _UpdateLog(string log){
        // Each entry is added after a space and nothing here clears the text.
        tv_log.text = tv_log.text + " " + log;
	}


    //Highscore

    public static void UpdateHighScore(int highscore){
        playerInfoUI._UpdateHighScore (highscore);
    }

    private void _UpdateHighScore(int highscore){

        tv_highscore.text = string.Format("{0:N0}", highscore);
    }

    //Multiplikator

    public static void UpdateMultiplikatorBar(float multi)
    {
        playerInfoUI._updateMultiplikatorBar(multi);
    }

    private void _updateMultiplikatorBar(float multi)
    {
        // Fill is the progress since the last reset. With lastMultiplikator 0 and multi 1.4, fill
        // is 1.4, which is over 1, so the bar resets to 0 and 1.4 is stored. A later multi of 2.0
        // then fills 0.6.
        float fill = multi - lastMultiplikator;
        if (fill > 1)
        {
            lastMultiplikator = multi;
            fill = 0;
            // Seeding from the multiplier makes the same value always give the same colour. The
            // cast happens before the multiply: 3.9 gives seed 12. The generator's state is put
            // back afterwards, so the game's other random draws are not repeated.
            UnityEngine.Random.State randomState = UnityEngine.Random.state;
            UnityEngine.Random.InitState((int)multi * 4);
            img_multi.color = UnityEngine.Random.ColorHSV(0f, 1f, 1f, 1f, 0.5f, 1f);
            UnityEngine.Random.state = randomState;
            img_multibg.color = img_multi.color;
        }
        img_multi.fillAmount =  fill;
        // The format keeps two decimals, so 1.5 shows as x1.50.
        tv_multi.text =  "COIN MULTIPLICATOR x" + string.Format("{0:0.00}", multi); 
    }




}
