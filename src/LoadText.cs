/*
 * Treats the Text's authored content as a lookup key and replaces it with Resources.res.GetWord.
 * This is done once at Start and again 0.3 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class LoadText : MonoBehaviour
{
    private Text text;
    private string originalText;

    void Start()
    {
        text = GetComponent<Text>();
        // Kept so that the delayed lookup still uses the key rather than the first translated
        // result.
        originalText = text.text;
        
        text.text = Resources.res.GetWord(originalText);
        StartCoroutine(loadText());
    }

    IEnumerator loadText()
    {
        yield return new WaitForSeconds(0.3f);
        text.text = Resources.res.GetWord(originalText);
    }
    
}
