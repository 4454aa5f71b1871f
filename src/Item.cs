/*
 * Reacts only when a Player enters its trigger. It spawns a pickup effect that is removed after 3
 * s and plays a sound. Then it either disappears at once or, with destoryInstant off, punches its
 * scale, fades over 1.2 s through iTween and is destroyed after 2 s.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    [SerializeField]
    private Transform pickUpParticle;
    
    [SerializeField]
    private bool destoryInstant = true;
    
    public float sizeAnimation = 15f;

    void OnTriggerEnter2D(Collider2D coll) {
        Player player = coll.gameObject.GetComponent<Player>();
        if (player != null) {
            Transform clone = Instantiate(pickUpParticle, transform.position, transform.rotation);
            AudioManager.instance.PlaySound("ItemPick");
            Destroy(clone.gameObject, 3);
            startDestroy();
        }
    }

    private void startDestroy() {
        if (destoryInstant) {
            gameObject.SetActive(false);
        } else {
            iTween.PunchScale(gameObject, new Vector3(sizeAnimation, sizeAnimation, 1), 7);
            iTween.FadeTo(gameObject, 0, 1.2f);
            Destroy(gameObject, 2);
        }
    }
}
