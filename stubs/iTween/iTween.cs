// Small working replacement for the iTween animation plug-in: FadeTo and PunchScale, each a
// component that animates its object in the frame loop and removes itself when done.
using UnityEngine;

public class iTween : MonoBehaviour
{
    float duration, elapsed, fromAlpha, toAlpha = -1;
    Vector3 baseScale, punch;

    /// <summary>Fades the SpriteRenderer's alpha to alpha over time seconds.</summary>
    public static void FadeTo(GameObject target, float alpha, float time)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.duration = time;
        tween.fromAlpha = target.GetComponent<SpriteRenderer>().color.a;
        tween.toAlpha = alpha;
    }

    /// <summary>Enlarges the scale by amount and brings it back over time seconds.</summary>
    public static void PunchScale(GameObject target, Vector3 amount, float time)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.duration = time;
        tween.baseScale = target.transform.localScale;
        tween.punch = amount;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = Mathf.Clamp(elapsed / duration, 0, 1);
        if (toAlpha >= 0)
        {
            SpriteRenderer sprite = GetComponent<SpriteRenderer>();
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, fromAlpha + (toAlpha - fromAlpha) * t);
        }
        else
        {
            transform.localScale = baseScale + punch * (float)System.Math.Sin(System.Math.PI * t);
        }
        if (t >= 1) Destroy(this);
    }
}
