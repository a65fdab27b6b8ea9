/*
 * Spins a Rigidbody wheel about its local X axis from the arrow keys and passes its spin to the
 * renderer's _MotionAmount shader value every frame. Also declares two property attributes: one
 * stores a name with a dirty flag, the other a minimum value.
 */
using UnityEngine;
using UnityEngine.PostProcessing;

namespace UnityEngine.PostProcessing
{
    public sealed class GetSetAttribute : PropertyAttribute
    {
        public readonly string name;
        public bool dirty;

        public GetSetAttribute(string name)
        {
            this.name = name;
        }
    }

    public sealed class MinAttribute : PropertyAttribute
    {
        public readonly float min;

        public MinAttribute(float min)
        {
            this.min = min;
        }
    }
}

public class ExampleWheelController : MonoBehaviour
{
    private static class Uniforms
    {
        /// <summary>
        /// Caches the property ID so the per-frame SetFloat avoids a string lookup.
        /// </summary>
        internal static readonly int _MotionAmount    = Shader.PropertyToID("_MotionAmount");
    }

    Rigidbody m_Rigidbody;
    public float acceleration;
    public Renderer motionVectorRenderer;

    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        // Lets the wheel spin up to 100 rad/s, which maps to an amount of 1 before clamping below.
        m_Rigidbody.maxAngularVelocity = 100;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.UpArrow))
        {
            // Acceleration mode ignores mass; Up and Down spin the wheel in opposite directions
            // about its local X axis.
            m_Rigidbody.AddRelativeTorque(new Vector3(-1 * acceleration, 0, 0), ForceMode.Acceleration);
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            m_Rigidbody.AddRelativeTorque(new Vector3(1 * acceleration, 0, 0), ForceMode.Acceleration);
        }

        // For example, an X angular velocity of -40 gives 0.4, which the clamp then limits to
        // 0.25.
        float amount = -m_Rigidbody.angularVelocity.x / 100;

        if (motionVectorRenderer)
        {
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount,    Mathf.Clamp(amount, -0.25f, 0.25f));
        }
    }
}
