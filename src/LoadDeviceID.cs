using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class LoadDeviceID : MonoBehaviour
{
    public Text tx;
    // Start is called before the first frame update
    void Start() {
        // Shows the device identifier and also writes it to the log.
        tx.text = SystemInfo.deviceUniqueIdentifier;
        Debug.Log(SystemInfo.deviceUniqueIdentifier);
    }
}
