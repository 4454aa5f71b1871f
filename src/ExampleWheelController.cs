/*
 * Up and Down arrows spin a Rigidbody about its local x axis with torque scaled by acceleration.
 * Each frame the spin rate is passed to an optional renderer's _MotionAmount shader property.
 */
using UnityEngine;
public class ExampleWheelController : MonoBehaviour
{
    public float acceleration = 0;
    public Renderer motionVectorRenderer;
    // Cached references
    Rigidbody m_Rigidbody;
    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        // Raises the physics limit on spin speed, which is 7 by default in Unity, so the wheel can
        // turn much faster.
        m_Rigidbody.maxAngularVelocity = 100f;
    }
    void Update()
    {
        if (Input.GetKey(KeyCode.UpArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(-1f * acceleration, 0f, 0f), ForceMode.Acceleration);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(1f * acceleration, 0f, 0f), ForceMode.Acceleration);
        }
        // Example: an angular velocity of -50 on x gives 0.5, which the clamp below cuts to 0.25.
        var z = -m_Rigidbody.angularVelocity.x / 100f;
        if (motionVectorRenderer)
        {
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(z, -0.25f, 0.25f));
        }
    }
    /// <summary>
    /// The property ID is looked up once and cached instead of on every frame.
    /// </summary>
    static class Uniforms
    {
        internal static readonly int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }
}
