/*
 * Persists the game's currencies, counters, per-rocket upgrade levels, purchases and settings
 * through SecurePlayerPrefs, passing the device's unique identifier as the key argument. One
 * instance survives scene loads and is reached through the static data field; later instances
 * destroy themselves. Most getters follow one pattern: if the key exists they parse the stored
 * decimal string, otherwise they write a default. Setters write a decimal string and then call
 * PlayerPrefs.Save. getPlayerAttributes turns the stored upgrade levels into stat values taken
 * from SpaceShuttle's tables.
 */
using UnityEngine;

public class DataStorage : MonoBehaviour {
    /// <summary>
    /// Storage key names passed to SecurePlayerPrefs. Renaming any of these strings leaves values
    /// already saved under the old name unreachable.
    /// </summary>
    private const string HIGHSCORE = "HIGHSCORESAVE";
    private const string COINS = "COINS";
    private const string DIAMONDS = "DIAMONDS";
    //attributes
    private const string TOPSPEED = "topSpeed";
    private const string thrusterForce = "thrusterForce";
    private const string boosterForce = "boosterForce";
    private const string sideBooster = "sideBooster";
    private const string stopBooster = "stopBooster";
    private const string itemPullRadius = "itemPullRadius";

    /// <summary>
    /// These base names get ApplicationModel.rocketId appended at every use, so each rocket id has
    /// its own set of level keys.
    /// </summary>
    private const string level_thruster = "level_thruster";
    private const string level_hull = "level_hull";
    private const string level_booster = "level_booster";
    private const string level_control = "level_control";
    private const string level_itemPull = "level_itemPull";
    //others
    private const string PLAYERNAME = "PLAYERNAME";
    private const string ROCKETBOUGHT = "ROCKETBOUGHT";
    private const string DIECOUNTER = "DIECOUNTER";
    private const string FUELCOLLECTCOUNTER = "FUELCOLLECTCOUNTER";
    private const string GPGSAUTOLOGIN = "GPGSAUTOLOGIN";
    private const string EARNEDCOINS = "EARNEDCOINS";
    private const string MUSICENABLE = "MUSICENABLE";
    private const string SOUNDENABLE = "SOUNDENABLE";
    private const string GERMANENABLE = "GERMANENABLE";
    private const string REVIEVE = "REVIEVE";
    private const string MULTIPLICATORLEVEL = "MULTIPLICATORLEVEL";

    /// <summary>
    /// Singleton reference, set by the first instance to run Awake; the add and sub methods read
    /// current values through it.
    /// </summary>
    public static DataStorage data;

    /// <summary>
    /// Passed to every SecurePlayerPrefs read and write here. Because it comes from
    /// SystemInfo.deviceUniqueIdentifier, another device would use a different value for the same
    /// keys.
    /// </summary>
    private string deviceKey;

    void Awake()
    {
        // The first instance claims the singleton and survives scene loads, while any later
        // duplicate destroys its GameObject. Unity's Destroy takes effect at the end of the frame,
        // so the deviceKey line below still runs for a duplicate.
        if (data == null)
        {
            data = this;
            DontDestroyOnLoad(this);
        }
        else if (data != this)
        {
            Destroy(gameObject);
        }
        deviceKey = SystemInfo.deviceUniqueIdentifier;
}

    void Start()
    {

    }

    public void storeHighScore(int newHighScore)
    {
        // Only a strictly higher score is reported and stored; a tie or a lower score changes
        // nothing.
        if (newHighScore > getHighScore())
        {
            PlayService playService = GameObject.FindGameObjectWithTag("PlayService").GetComponent<PlayService>();
            if (playService != null)
            {
                playService.enterScore(newHighScore);
            }
            // Saved as a decimal string, which getHighScore reads back through IntParseFast.
            SecurePlayerPrefs.SetString(HIGHSCORE, ""+newHighScore, deviceKey);
            PlayerPrefs.Save();
        }
    }

    public int getHighScore()
    {
        if (SecurePlayerPrefs.HasKey(HIGHSCORE))
        {
            return IntParseFast(SecurePlayerPrefs.GetString(HIGHSCORE, deviceKey));
        }
        // The first read seeds the key with 0, so later HasKey checks succeed and take the parse
        // branch.
        SecurePlayerPrefs.SetString(HIGHSCORE, "" + 0, deviceKey);
        return 0;
    }

    public void addsCurrentCoins(int coins)
    {

        // Raises the spendable balance and then the lifetime EARNEDCOINS total. subCurrentCoins
        // and setCurrentCoins never touch that total.
        int newCoins = coins + data.getCoins();
        SecurePlayerPrefs.SetString(COINS, "" + newCoins, deviceKey);
        PlayerPrefs.Save();

        addEarnedCoins(coins);
    }

    public void setCurrentCoins(int coins)
    {

        SecurePlayerPrefs.SetString(COINS, "" + coins, deviceKey);
        PlayerPrefs.Save();
    }

    public void subCurrentCoins(int coins)
    {
        int newCoins = data.getCoins() - coins;
        // Clamps at zero. With 30 stored and 50 subtracted, the stored value becomes 0, not -20.
        if (newCoins <= 0) { newCoins = 0; }
        SecurePlayerPrefs.SetString(COINS, "" +newCoins, deviceKey);
        PlayerPrefs.Save();
    }

    public int getCoins()
    {
        if (SecurePlayerPrefs.HasKey(COINS))
        {
            return IntParseFast(SecurePlayerPrefs.GetString(COINS, deviceKey));
        }
        SecurePlayerPrefs.SetString(COINS, "" + 0, deviceKey);
        return 0;
    }

    public void addEarnedCoins(int coins)
    {

        // Lifetime total: it grows only through addsCurrentCoins or direct calls here.
        int newCoins = coins + data.getEarnedCoins();
        SecurePlayerPrefs.SetString(EARNEDCOINS, "" + newCoins, deviceKey);
        PlayerPrefs.Save();
    }

    public int getEarnedCoins()
    {
        if (SecurePlayerPrefs.HasKey(EARNEDCOINS))
        {
            return IntParseFast(SecurePlayerPrefs.GetString(EARNEDCOINS, deviceKey));
        }
        SecurePlayerPrefs.SetString(EARNEDCOINS, "" + 0, deviceKey);
        return 0;
    }

    public void addsCurrentDiamonds(int diamonds)
    {
        // Diamonds reuse setCurrentDiamonds for the write and save, unlike the coin methods, which
        // write directly.
        int newDiamonds = diamonds + data.getDiamonds();
        setCurrentDiamonds(newDiamonds);
    }

    public void setCurrentDiamonds(int diamonds)
    {
        SecurePlayerPrefs.SetString(DIAMONDS, "" + diamonds, deviceKey);
        PlayerPrefs.Save();
    }

    public void subCurrentDiamonds(int diamonds)
    {
        int newDiamonds = data.getDiamonds() - diamonds;
        if (newDiamonds <= 0) { newDiamonds = 0; }
        setCurrentDiamonds(newDiamonds);
    }

    public int getDiamonds()
    {
        if (SecurePlayerPrefs.HasKey(DIAMONDS))
        {
            return IntParseFast(SecurePlayerPrefs.GetString(DIAMONDS, deviceKey));
        }
        SecurePlayerPrefs.SetString(DIAMONDS, "" + 0, deviceKey);
        return 0;
    }

    /// <summary>
    /// Parses unsigned ASCII digits by subtracting 48, the code of '0', from each character. For
    /// "305", result goes 3, then 30, then 305. An empty string yields 0.
    /// </summary>
    public static int IntParseFast(string value)
    {
        int result = 0;
        for (int i = 0; i < value.Length; i++)
        {
            char letter = value[i];
            result = 10 * result + (letter - 48);
        }
        return result;
    }

    public static bool BoolParse(string value)
    {
        return BoolParse(IntParseFast(value));
    }

    /// <summary>
    /// Any non-zero value counts as true, so a stored "2" also reads as true.
    /// </summary>
    public static bool BoolParse(int value)
    {
        if (value == 0)
        {
            return false;
        }
        return true;
    }

    public void setPlayerAttributes(PlayerAttributes attr)
    {
    }

    /// <summary>
    /// Reads the levels stored for the current rocket id and uses them as indices into a new
    /// SpaceShuttle's stat arrays. The thruster level selects both top speed and thruster force. A
    /// level at or beyond an array's length throws IndexOutOfRangeException.
    /// </summary>
    public PlayerAttributes getPlayerAttributes()
    {
        int level_hull = getLevelHull();
        int level_thruster = getLevelThruster();
        int level_booster = getLevelBooster();
        int level_control = getLevelControl();
        int level_itemPull = getLevelItemPuller();

        AbstractRocket rocket = new SpaceShuttle();
        return new PlayerAttributes(rocket.TopSpeeds[level_thruster], rocket.ThrusterForces[level_thruster], rocket.BoosterForces[level_booster], rocket.SideThrusterForces[level_control],
             rocket.ItemPullRadius[level_itemPull]);
    }

    /// <summary>
    /// float.TryParse sets result to 0 on failure, so unparsable input returns 0.
    /// </summary>
    private static float toFloat(string s)
    {
       float result = 0;
        if (float.TryParse(s, out result))
        {
            return result;
        }
        return result;
    }

    public int getLevelThruster()
    {
        if (SecurePlayerPrefs.HasKey(level_thruster+ApplicationModel.rocketId))
        {
            return IntParseFast(SecurePlayerPrefs.GetString(level_thruster + ApplicationModel.rocketId, deviceKey));
        }
        SecurePlayerPrefs.SetString(level_thruster + ApplicationModel.rocketId, "" + 0, deviceKey);
        return 0;
    }

    /// <summary>
    /// Stores newLevel as given rather than adding it to the current level, so callers pass the
    /// target level.
    /// </summary>
    public void addLevelThruster(int newLevel)
    {
        SecurePlayerPrefs.SetString(level_thruster + ApplicationModel.rocketId, "" + newLevel, deviceKey);
        PlayerPrefs.Save();
    }

    public int getLevelHull()
    {
        if (SecurePlayerPrefs.HasKey(level_hull + ApplicationModel.rocketId))
        {
            return IntParseFast(SecurePlayerPrefs.GetString(level_hull + ApplicationModel.rocketId, deviceKey));
        }
        SecurePlayerPrefs.SetString(level_hull + ApplicationModel.rocketId, "" + 0, deviceKey);
        return 0;
    }

    public void addLevelHull(int newLevel)
    {
        SecurePlayerPrefs.SetString(level_hull + ApplicationModel.rocketId, "" + newLevel, deviceKey);
        PlayerPrefs.Save();
    }

    public int getLevelBooster()
    {
        if (SecurePlayerPrefs.HasKey(level_booster + ApplicationModel.rocketId))
        {
            return IntParseFast(SecurePlayerPrefs.GetString(level_booster + ApplicationModel.rocketId, deviceKey));
        }
        SecurePlayerPrefs.SetString(level_booster + ApplicationModel.rocketId, "" + 0, deviceKey);
        return 0;
    }



    public void addLevelBooster(int newLevel)
    {
        SecurePlayerPrefs.SetString(level_booster + ApplicationModel.rocketId, "" + newLevel, deviceKey);
        PlayerPrefs.Save();
    }

    public int getLevelControl()
    {
        if (SecurePlayerPrefs.HasKey(level_control + ApplicationModel.rocketId))
        {
            return IntParseFast(SecurePlayerPrefs.GetString(level_control + ApplicationModel.rocketId, deviceKey));
        }
        SecurePlayerPrefs.SetString(level_control + ApplicationModel.rocketId, "" + 0, deviceKey);
        return 0;
    }

    public void addLevelControl(int newLevel)
    {
        SecurePlayerPrefs.SetString(level_control + ApplicationModel.rocketId, "" + newLevel, deviceKey);
        PlayerPrefs.Save();
    }

    public int getLevelItemPuller()
    {
        if (SecurePlayerPrefs.HasKey(level_itemPull + ApplicationModel.rocketId))
        {
            return IntParseFast(SecurePlayerPrefs.GetString(level_itemPull + ApplicationModel.rocketId, deviceKey));
        }
        SecurePlayerPrefs.SetString(level_itemPull + ApplicationModel.rocketId, "" + 0, deviceKey);
        return 0;
    }

    public void addLevelItemPuller(int newLevel)
    {
        SecurePlayerPrefs.SetString(level_itemPull + ApplicationModel.rocketId, "" + newLevel, deviceKey);
        PlayerPrefs.Save();
    }

    public bool hasRocketBought(Constants.RocketIDs rockedId)
    {
        // rocket1 always counts as bought, and each check writes its bought flag as 1 and saves.
        if (rockedId.Equals(Constants.RocketIDs.rocket1))
        {
            buyRocket(rockedId);
            return true;
        }

        // The key is ROCKETBOUGHT followed by the enum name, for example ROCKETBOUGHTrocket1.
        // Other rockets default to not bought, stored as 0.
        if (SecurePlayerPrefs.HasKey(ROCKETBOUGHT + rockedId))
        {
            return BoolParse(SecurePlayerPrefs.GetString(ROCKETBOUGHT + rockedId, deviceKey));
        }
        SecurePlayerPrefs.SetString(ROCKETBOUGHT + rockedId, "" + 0, deviceKey);
        return false;
    }

    public void buyRocket(Constants.RocketIDs rockedId)
    {
        SecurePlayerPrefs.SetString(ROCKETBOUGHT+rockedId, "" + 1, deviceKey);
        PlayerPrefs.Save();
    }

    public int getDieCounter()
    {
        if (SecurePlayerPrefs.HasKey(DIECOUNTER))
        {
            return IntParseFast(SecurePlayerPrefs.GetString(DIECOUNTER, deviceKey));
        }
        SecurePlayerPrefs.SetString(DIECOUNTER, "" + 0, deviceKey);
        return 0;
    }

    public void addDieCounter()
    {
        // A read-modify-write increment: a missing key reads as 0, so the first call stores 1.
        int newCounter = getDieCounter()+1;
        SecurePlayerPrefs.SetString(DIECOUNTER, "" + newCounter, deviceKey);
        PlayerPrefs.Save();
    }

    public int getFuelPickUpCounter()
    {
        if (SecurePlayerPrefs.HasKey(FUELCOLLECTCOUNTER))
        {
            return IntParseFast(SecurePlayerPrefs.GetString(FUELCOLLECTCOUNTER, deviceKey));
        }
        SecurePlayerPrefs.SetString(FUELCOLLECTCOUNTER, "" + 0, deviceKey);
        return 0;
    }

    public void addFuelPickUpCounter()
    {
        int newCounter = getFuelPickUpCounter() + 1;
        SecurePlayerPrefs.SetString(FUELCOLLECTCOUNTER, "" + newCounter, deviceKey);
        PlayerPrefs.Save();
    }

    public bool hasAutoGPGSLogin()
    {
        // When the key is missing, this writes 1 but returns false. The first call therefore
        // reports false, and later calls report true.
        if (SecurePlayerPrefs.HasKey(GPGSAUTOLOGIN))
        {
            return BoolParse(SecurePlayerPrefs.GetString(GPGSAUTOLOGIN, deviceKey));
        }
        SecurePlayerPrefs.SetString(GPGSAUTOLOGIN, "" + 1, deviceKey);
        return false;
    }

    public void setAutoGPGSLogin(bool autologin)
    {
        // The bool is stored as 1 or 0 so that BoolParse can read it back.
        int temp = 0;
        if (autologin)
        {
            temp = 1;
        }
        SecurePlayerPrefs.SetString(GPGSAUTOLOGIN, "" + temp, deviceKey);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Music and sound default to enabled, seeded as 1 on first read.
    /// </summary>
    public bool isMusicEnabled()
    {
        if (SecurePlayerPrefs.HasKey(MUSICENABLE))
        {
            return BoolParse(SecurePlayerPrefs.GetString(MUSICENABLE, deviceKey));
        }
        SecurePlayerPrefs.SetString(MUSICENABLE, "" + 1, deviceKey);
        return true;
    }

    public void setMusicEnabledn(bool musicEnabled)
    {
        int temp = 0;
        if (musicEnabled)
        {
            temp = 1;
        }
        SecurePlayerPrefs.SetString(MUSICENABLE, "" + temp, deviceKey);
        PlayerPrefs.Save();
    }

    public bool isSoundEnabled()
    {
        if (SecurePlayerPrefs.HasKey(SOUNDENABLE))
        {
            return BoolParse(SecurePlayerPrefs.GetString(SOUNDENABLE, deviceKey));
        }
        SecurePlayerPrefs.SetString(SOUNDENABLE, "" + 1, deviceKey);
        return true;
    }

    public void setSoundEnabled(bool soundEnabled)
    {
        int temp = 0;
        if (soundEnabled)
        {
            temp = 1;
        }
        SecurePlayerPrefs.SetString(SOUNDENABLE, "" + temp, deviceKey);
        PlayerPrefs.Save();
    }

    public bool isGermanEnabled()
    {
        if (SecurePlayerPrefs.HasKey(GERMANENABLE))
        {
            return BoolParse(SecurePlayerPrefs.GetString(GERMANENABLE, deviceKey));
        }
        // The default follows the system language: German seeds 1, and any other language seeds 0.
        if (Application.systemLanguage.Equals(SystemLanguage.German))
        {
            SecurePlayerPrefs.SetString(GERMANENABLE, "" + 1, deviceKey);
        }
        else
        {
            SecurePlayerPrefs.SetString(GERMANENABLE, "" + 0, deviceKey);
        }
        // Re-reads through the stored value. The key now exists, so this recursion ends after one
        // more call.
        return isGermanEnabled();
    }

    public void setGermanEnabled(bool germanEnabled)
    {
        int temp = 0;
        if (germanEnabled)
        {
            temp = 1;
        }
        SecurePlayerPrefs.SetString(GERMANENABLE, "" + temp, deviceKey);
        PlayerPrefs.Save();
    }

    public void addsRevieves(int revieve)
    {

        // Revive counts use the same add, set and clamped-subtract pattern as coins, without a
        // lifetime total.
        int newRevieve = revieve + data.getRevieves();
        SecurePlayerPrefs.SetString(REVIEVE, "" + newRevieve, deviceKey);
        PlayerPrefs.Save();
    }

    public void setRevieves(int revieve)
    {
        SecurePlayerPrefs.SetString(REVIEVE, "" + revieve, deviceKey);
        PlayerPrefs.Save();
    }

    public void subRevieves(int revieve)
    {
        int newRevieve = data.getRevieves() - revieve;
        // Clamps at zero: subtracting 3 from 1 stores 0.
        if (newRevieve <= 0) { newRevieve = 0; }
        SecurePlayerPrefs.SetString(REVIEVE, "" + newRevieve, deviceKey);
        PlayerPrefs.Save();
    }

    public int getRevieves()
    {
        if (SecurePlayerPrefs.HasKey(REVIEVE))
        {
            return IntParseFast(SecurePlayerPrefs.GetString(REVIEVE, deviceKey));
        }
        SecurePlayerPrefs.SetString(REVIEVE, "" + 0, deviceKey);
        return 0;
    }

    public int getMultiplicatorLevel()
    {
        // Starts at 0 on first read. This class changes it only through addMultiplicatorLevel, one
        // step per call.
        if (SecurePlayerPrefs.HasKey(MULTIPLICATORLEVEL))
        {
            return IntParseFast(SecurePlayerPrefs.GetString(MULTIPLICATORLEVEL, deviceKey));
        }
        SecurePlayerPrefs.SetString(MULTIPLICATORLEVEL, "" + 0, deviceKey);
        return 0;
    }

    public void addMultiplicatorLevel()
    {
        int levelmulti = getMultiplicatorLevel()+1;

        SecurePlayerPrefs.SetString(MULTIPLICATORLEVEL, "" + levelmulti, deviceKey);
        PlayerPrefs.Save();
    }
}
