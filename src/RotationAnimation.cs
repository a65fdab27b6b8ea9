/*
 * Spins the object about its local Z axis at rotationSpeed degrees per second, in the chosen
 * direction.
 */
using UnityEngine;

public class RotationAnimation : MonoBehaviour
{
    [Range(1, 300)]
    public int rotationSpeed;

    [Range(-1, 1), Header("Clock-wise and Anti-clockwise 1 and -1")]
    public int direction;
    float rotation;
    void Start()
    {
        // A direction of 0 would freeze the spin, so it is treated as 1.
        if (direction == 0) {
        direction = 1;
        }
    }

    void Update()
    {
        // Scaling by deltaTime keeps the speed the same at any frame rate.
        rotation = rotationSpeed * Time.deltaTime * direction;
        transform.Rotate(new Vector3(0, 0, rotation));
    }
}
