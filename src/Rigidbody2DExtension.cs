/// <summary>
/// Applies explosion force in 2D by pushing along the line from the explosion to the body. The
/// force is scaled by 1 minus distance over radius; for example, distance 4 in radius 10 gives 0.6
/// of the force, and the edge gives zero. The second overload adds an upward push scaled by 1 minus
/// upliftModifier over radius, which does not depend on distance.
/// </summary>
public static class Rigidbody2DExtension {
    public static void AddExplosionForce(this UnityEngine.Rigidbody2D body, float explosionForce, UnityEngine.Vector3 explosionPosition, float explosionRadius)
    {
        var dir = (body.transform.position - explosionPosition);
        float wearoff = 1 - (dir.magnitude / explosionRadius);
        body.AddForce(dir.normalized * explosionForce * wearoff);
    }
    
    public static void AddExplosionForce(this UnityEngine.Rigidbody2D body, float explosionForce, UnityEngine.Vector3 explosionPosition, float explosionRadius, float upliftModifier)
    {
        var dir = (body.transform.position - explosionPosition);
        float wearoff = 1 - (dir.magnitude / explosionRadius);
        UnityEngine.Vector3 baseForce = dir.normalized * explosionForce * wearoff;
        body.AddForce(baseForce);
        
        float upliftWearoff = 1 - upliftModifier / explosionRadius;
        UnityEngine.Vector3 upliftForce = (UnityEngine.Vector2.up) * explosionForce * upliftWearoff;
        body.AddForce(upliftForce);
    }
}
