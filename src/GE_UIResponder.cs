/*
 * At start, writes the package title into the scene object named Text Package Title. The button
 * handler opens the target URL.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GE_UIResponder : MonoBehaviour {

	public string		m_PackageTitle = "-";
	public string		m_TargetURL    = "www.unity3d.com";

	// Use this for initialization
	void Start () 
	{
		GameObject pTitleTextObj = GameObject.Find("Text Package Title");
        // If no object has that name, the title text is left as it is.
        if (pTitleTextObj != null)
        {
            UnityEngine.UI.Text pTitleText = pTitleTextObj.GetComponent<Text>();
            pTitleText.text = m_PackageTitle;
        }
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void OnButton_AssetName()
	{
		Application.OpenURL( m_TargetURL );
	}
}
