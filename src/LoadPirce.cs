/*
 * Finds the Purchaser on the object tagged "purchaser" and shows the price it returns for
 * productid. This happens once, at Start.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class LoadPirce : MonoBehaviour
{
    [SerializeField]
    private string productid;

    private Text text;
    private Purchaser purchaser;
    // Start is called before the first frame update
    void Start()
    {
        purchaser = GameObject.FindGameObjectWithTag("purchaser").GetComponent<Purchaser>();
        text = this.gameObject.GetComponent<Text>();
        loadprice();
    }

    private void loadprice() {
        text.text = purchaser.getPrice(productid);
    }
}
