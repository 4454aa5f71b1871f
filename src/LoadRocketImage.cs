/*
 * Sets this Image's sprite from the Resources path for the selected rocket id. The fully qualified
 * UnityEngine.Resources keeps it apart from the project's own Resources class.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadRocketImage : MonoBehaviour
{
    [SerializeField] 
    private Sprite[] rocketSprites;
    
    void Start()
    {
        Image rocketImage = gameObject.GetComponent<Image>();
        Debug.Log(ApplicationModel.rocketId + string.Empty);
        Sprite activeRocketSprite = UnityEngine.Resources.Load<Sprite>("Material/UI/RocketButtons/" + ApplicationModel.rocketId);
        rocketImage.sprite = activeRocketSprite;
    }
}
