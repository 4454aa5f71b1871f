/*
 * Enables the rocket chosen in ApplicationModel for the upgrade menu and destroys the others after
 * one second, the same way as the game scene. Only rocket0 maps to an entry.
 */
using UnityEngine;

public class LoadPlayerToUpgradeMenu : MonoBehaviour
{
    [SerializeField]
    GameObject[] rockets;
    GameObject activeRocket;

    private void Start()
    {
        initPlayer();
    }

    private void initPlayer()
    {
        if (ApplicationModel.rocketId == Constants.RocketIDs.rocket0)
        {
            activeRocket = rockets[0];
        }

        activeRocket.SetActive(true);
        foreach (var rocket in rockets)
        {
            if (rocket.activeSelf == false)
            {
                Destroy(rocket, 1);
            }
        }
    }

    public GameObject getActiveRocket()
    {
        return activeRocket;
    }
}
