/*
 * Pushes a rigidbody back up toward its starting height with a force that grows with depth, and
 * carries and weighs down whatever enters its trigger.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(BoxCollider))]
public class FloatingRock : MonoBehaviour
{
    public Rigidbody rb;
    public float startY;
    public float bounceAmount;
    public float force = 10f;
    public float weight = 2f;

    void Start()
    {
        startY = transform.position.y;
        rb = GetComponent<Rigidbody> ();
    }

    void OnTriggerEnter (Collider other)
    {
        // Parenting makes the entering object ride along with the rock; on exit it is unparented
        // and the mass returns to 1.
        other.transform.parent = transform;
        rb.mass = weight;
    }

    void OnTriggerExit (Collider other)
    {
        other.transform.parent = null;
        rb.mass = 1f;
    }

    void FixedUpdate()
    {
        // For example, sitting 0.5 below startY with force 10 adds an upward force of 5.
        if(transform.position.y <= startY)
        {
            bounceAmount = startY - transform.position.y;
            rb.AddForce(Vector3.up * bounceAmount * force);
        }
    }

}
