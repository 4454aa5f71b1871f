/*
 * Passes itself to any Player entering its trigger. getCoinAmount returns coins times the
 * GameMaster multiplier, truncated, and zeroes coins so later reads give 0.
 */
using UnityEngine;

public class CoinItem : MonoBehaviour {

    [SerializeField]
    private int coins = 20;

    public int getCoinAmount()
    {
        float result = coins * GameMaster.gm.getMulti();
        coins = 0;
        return (int)result;
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        Player player = coll.gameObject.GetComponent<Player>();

        if (player != null)
        {
            player.addCoins(this);
        }
    }

}
