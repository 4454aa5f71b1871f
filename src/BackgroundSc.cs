using UnityEngine;

public class BackgroundSc : MonoBehaviour {
    [SerializeField]
    private Transform player;
    [SerializeField]
    private SpriteRenderer background;
    private Color startColor;
    [SerializeField]
    private int maxSkyHeight = 5000;

	// Use this for initialization
	void Start () {
        //get color
        startColor = background.color;
        player = GameMaster.gm.getActiveRocket().transform;
        InvokeRepeating("checkBackgroundColor", 0f, 1f); //führt alle 1 sek checkBackgroundColor auf
    }

    private void checkBackgroundColor() {
        //falls der Player noch nicht gesetzt wurde dann nichts machen
        if (player == null)
            return;

        float playerY = player.position.y; 
        // Each channel is scaled by 1 - per, e.g. at y 2500 with maxSkyHeight 5000 the sky is half
        // its start brightness, black at 5000.
        float per = playerY / maxSkyHeight;

        //r
        float r = startColor.r - (startColor.r) * per;
        //g
        float g = startColor.g - (startColor.g) * per;
        //b 
        float b = startColor.b - (startColor.b) * per;

        // new Color with three values sets alpha to 1, whatever the start alpha was.
        background.color = new Color(r, g, b);

    }
}
