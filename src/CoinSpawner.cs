/*
 * Spawns pooled coin objects ahead of the active rocket, alternating between spawn cycles and
 * cooldowns. Each cycle picks a random X column and a random length. While a cycle runs, Update
 * places a coin whenever the rocket's Y plus offsetY reaches the next Y mark. A random cooldown
 * then follows, and resetValues starts the next cycle.
 */
using UnityEngine;

public class CoinSpawner : MonoBehaviour {

    [SerializeField]
    Transform coinPref;

    PoolSystem poolsystem;

    Transform rocket;

    [SerializeField]
    float minX = -25;

    [SerializeField]
    float maxX = 25;

    [SerializeField]
    float spaceY = 2;

    [SerializeField]
    float offsetY = 80; // value for far start;

    /// <summary>
    /// The actual* fields hold the randomly chosen lengths in seconds; the current* fields add up
    /// Time.deltaTime until they reach them.
    /// </summary>
    float actualCycleTime;
    float currentCycleTime;
    float actualCooldowntime;
    float currentCooldownTime;
    bool cooldown;
    float cycleXValue;
    /// <summary>
    /// Starts at the C# default of 0, so with offsetY 80 the first coin appears once the rocket's Y
    /// reaches -80.
    /// </summary>
    float nextYValue;


    // Use this for initialization
    void Start ()
    {
        init();
        resetValues();

    }

    private void init()
    { // objects should be initialized in first frame!
        if (rocket == null)
        {
            rocket = GameMaster.gm.getActiveRocket().transform;
        }

        if (poolsystem == null)
        { 
            poolsystem = new PoolSystem(10000, coinPref, gameObject);
        }

    }

    // Update is called once per frame
    void Update ()
    {

        if (rocket != null)
        {
            if (cooldown)
            {
                checkCooldownLoop();
            }
            else
            {
                if (inTime())
                {
                    generateObject();
                }
            }
        }
        
    }

    private bool inTime()
    {
        // Advances the cycle timer and allows spawning; the first frame at or past the cycle
        // length switches to cooldown and spawns nothing.
        if (currentCycleTime < actualCycleTime)
        {
            currentCycleTime += Time.deltaTime;
            return true;
        }
        else
        {
            cooldown = true;
            return false;
        }
        
    }

    private void checkCooldownLoop() // part which implements cooldown between spawning cycles
    {
        if (currentCooldownTime < actualCooldowntime)
        {
            currentCooldownTime += Time.deltaTime;
            cooldown = true;
        }
        else
        {
            resetValues();
        }
    }

    private void resetValues()
    { // adjust new values for cycles
      // reset values to default
        cooldown = false;

        //reassign new values

        actualCooldowntime = Random.Range(3f, 5f);
        actualCycleTime = Random.Range(4f, 10f);

        currentCooldownTime = 0;
        currentCycleTime = 0;

        // The X stays fixed for the whole cycle, so each cycle lays one vertical column of coins.
        cycleXValue = Random.Range(minX, maxX);

    }

    private void generateObject()
    { // generates objects

        if (rocket.position.y + offsetY >= nextYValue)
        {
            Transform coin = poolsystem.GetObject();     
            coin.gameObject.SetActive(true);
            coin.transform.position = new Vector3(cycleXValue, nextYValue, rocket.position.z);

            // Example: with the rocket at Y 100, offsetY 80 and spaceY 2, the next mark becomes
            // 182, so another coin comes only after the rocket climbs 2 more units.
            nextYValue = rocket.position.y + offsetY + spaceY;
        }
    
    }

}
