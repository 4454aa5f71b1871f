/*
 * Moves the camera toward the active rocket on each physics step. It stays at x = 0 and uses a
 * vertical offset chosen by whether the rocket recently climbed, and it never drops below a height
 * tied to the orthographic size. Start takes the rocket from the GameMaster singleton, so that
 * singleton must already be set. Update lets Escape end the run while the game is still going.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour {
    public float interpVelocity;
    public GameObject target;
    public Vector3 offset;
    Vector3 targetPos;
    
    [SerializeField]
    private Rigidbody2D playerRB;
    [SerializeField]
    private Camera mainCam;

    float updateIntervall;
    float lastY;
    
    private const float nearestSize = 38f;
    private const float widestSize = 38f;
    private const float maxVelocity = 22f;
    
    
    
    public float magnitudeMultiplier = 10;

    private void Start() {
        target = GameMaster.gm.getActiveRocket();
        playerRB = target.GetComponent<Rigidbody2D>();
        targetPos = transform.position;

        // The first direction sample is delayed 3.7 s. Until then checkDirection returns -1 and
        // offset keeps its inspector value.
        updateIntervall = Time.time + 3.7f;
    }

    void FixedUpdate() {
        if (target) { // object found
            Vector3 posNoZ = transform.position;
            posNoZ.z = target.transform.position.z;

            Vector3 direction = (target.transform.position - posNoZ);
            interpVelocity = direction.magnitude * magnitudeMultiplier;
            setorthographicSize();
            // The step grows with the gap: a gap of 2 with multiplier 10 moves 20 units per
            // second, scaled by the step time.
            targetPos = transform.position + (direction.normalized) * interpVelocity * Time.deltaTime;

            int dirX = checkDirection();

            if (dirX == 1) {
                offset.y = 8;
            }
            else if (dirX == 0) {
                offset.y = -2;
            }

            // Each step covers a quarter of the remaining way to targetPos + offset, which smooths
            // the motion.
            Vector3 targetPosition = Vector3.Lerp(this.transform.position, targetPos + offset, 0.25f);
            // The camera is held at x = 0, so it follows the rocket only vertically.
            targetPosition.x = 0;
            this.transform.position = targetPosition;
            
            // With the size held at 38, the camera's y never falls below 41.8.
            float minYPos = 1.1f * mainCam.orthographicSize;
            if (transform.position.y < minYPos) {
                transform.position = new Vector3(0, minYPos, transform.position.z);
            }
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !GameMaster.gm.getGameEnded()) {
            
            
            GameMaster.KillPlayer(target.GetComponent<Player>());
        }
    }

    private void setorthographicSize() {
        float vel = playerRB.velocity.magnitude;


        float orthagraphicSize = 0;
        float percentSpeed = vel / maxVelocity;
        orthagraphicSize = (widestSize) * percentSpeed;

        // Both limits are 38, so the two clamps always leave 38 whatever the speed. For example,
        // speed 11 gives 19, which is raised to 38.
        if (orthagraphicSize <= nearestSize) {
            orthagraphicSize = nearestSize;
        }

        if (orthagraphicSize >= widestSize) {
            orthagraphicSize = widestSize;
        }

        mainCam.orthographicSize = orthagraphicSize;
    }

    private int checkDirection() {
        if (Time.time > updateIntervall) {
            updateIntervall = Time.time + 0.5f;
            // It samples every 0.5 s and returns 1 unless the rocket fell more than 4.5 units
            // since the last sample. For example, lastY 100 and now 96 gives 100.5 > 100, so the
            // result is up.
            float actualHeight = playerRB.transform.position.y + 4.5f;
            if (actualHeight > lastY) {
                //up
                lastY = playerRB.transform.position.y;
                return 1;
            }

            lastY = playerRB.transform.position.y;
            return 0;
        }

        return -1;
    }
}
