/*
 * Deactivates its own GameObject on the first frame, so the object starts hidden until other code
 * enables it.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        this.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
