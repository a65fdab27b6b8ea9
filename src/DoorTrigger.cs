/*
 * Plays the door animation: DoorOpen when a Player-tagged collider enters the zone and DoorClose
 * when one leaves.
 */
using UnityEngine;

public class DoorTrigger : MonoBehaviour
{
   public Animator _animator;

    void Start()
    {
    }

    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Each entry and exit fires its trigger; there is no count of how many players are
            // inside.
            _animator.SetTrigger("DoorOpen");
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            _animator.SetTrigger("DoorClose");
        }
    }
}
