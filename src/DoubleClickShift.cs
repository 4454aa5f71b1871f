/*
 * Shifts the active rocket in the serialized direction when two clicks on this element come less
 * than 0.33 seconds apart.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DoubleClickShift : MonoBehaviour, IPointerClickHandler {

    [SerializeField]
    Direction direction;

    RocketCharacter2D rocket;

    float lastTimeClick;

    // Use this for initialization
    void Start ()
    {
        rocket = GameMaster.gm.getActiveRocket().GetComponent<RocketCharacter2D>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if(Mathf.Abs(eventData.clickTime - lastTimeClick) < 0.33f)
        {
            rocket.shift(direction);
        }

        // Stored on every click, so a third quick click also pairs with the second.
        lastTimeClick = eventData.clickTime;
    }
}
