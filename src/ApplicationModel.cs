/*
 * Static helpers that load the upgrade menu or the Earth level, plus a static rocket choice that
 * is kept across scene loads.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class ApplicationModel {
    public static void StartUpgradeMenu() {
        SceneManager.LoadScene(Constants.menuUpgrade);
    }

    public static void StartLevel() {
        SceneManager.LoadScene(Constants.levelEarth);
    }

    public static Constants.RocketIDs rocketId = Constants.RocketIDs.rocket0;
    
}
