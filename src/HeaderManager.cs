/*
 * Opens and closes the in-app purchase and settings dialogs, playing the button sound each time.
 * The AudioManager is fetched in Start, so these handlers rely on Start having run.
 */
using UnityEngine;

public class HeaderManager : MonoBehaviour
{
    [SerializeField]
    private RectTransform inAppDialog;
    
    [SerializeField]
    private RectTransform settingsDialog;
    
    private AudioManager audioManager;
    
    [SerializeField]
    string pressButtonSound = "ButtonPress";

    private void Start()
    {
        // The error is only logged; without an instance, every handler below throws when it plays
        // its sound.
        audioManager = AudioManager.instance;
        if (audioManager == null)
        {
            Debug.LogError("error no Audiomanager ");
        }
    }

    public void ShowInAppDialog()
    {
        inAppDialog.gameObject.SetActive(true);
        audioManager.PlaySound(pressButtonSound);
    }

    public void CloseInAppDialog()
    {
        inAppDialog.gameObject.SetActive(false);
        audioManager.PlaySound(pressButtonSound);
    }

    public void ShowSettingsDialog()
    {
        settingsDialog.gameObject.SetActive(true);
        audioManager.PlaySound(pressButtonSound);
    }

    public void CloseSettingsDialog()
    {
        settingsDialog.gameObject.SetActive(false);
        audioManager.PlaySound(pressButtonSound);
    }
}
