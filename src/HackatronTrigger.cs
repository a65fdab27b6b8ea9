/*
 * Switches to a Cinemachine view of the hackatron device when the player triggers it while in
 * range. Entering the trigger subscribes StartCamera to the player's HackatronEvent. Leaving
 * unsubscribes it, cancels any pending delay and restores the player camera. StartCamera swaps
 * cameras and, one second later, calls UpdateHackatron on the local networked Player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;
using Mirror;

public class HackatronTrigger : MonoBehaviour
{
    public GameObject FollowTarget;
    public GameObject VirtualCamera;
    public GameObject MainCamera;

    public CinemachineVirtualCamera cinemachineCamera;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    private void StartCamera()
    {
        // The found camera is kept in MainCamera; once it is deactivated, a tag search no longer
        // finds it, so later restores rely on this reference.
        MainCamera = GameObject.FindGameObjectWithTag("PlayerCamera");
        if (MainCamera != null)
        {
            MainCamera.SetActive(false);
            VirtualCamera.SetActive(true);
            cinemachineCamera.LookAt = FollowTarget.transform;
            cinemachineCamera.Follow = FollowTarget.transform;

            StartCoroutine(MenuShowDelay());
        }

    }

    IEnumerator MenuShowDelay()
    {
        // StopAllCoroutines in OnTriggerExit cancels this if the player leaves within the second.
        yield return new WaitForSeconds(1);
        if (NetworkClient.connection != null && NetworkClient.connection.identity != null)
        {
            NetworkClient.connection.identity.GetComponent<Player>().UpdateHackatron();
        }
    }

    public void resetMainCamera()
    {
        // Falls back to a tag search only when StartCamera never cached a camera.
        if (MainCamera == null)
        {
            MainCamera = GameObject.FindGameObjectWithTag("PlayerCamera");
        }
        VirtualCamera.SetActive(false);
        MainCamera.SetActive(true);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            ThirdPersonMovement controller = other.gameObject.GetComponent<ThirdPersonMovement>();
            if (controller != null)
            {
                controller.isAtHackatron = true;
                controller.HackatronEvent += StartCamera;
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            ThirdPersonMovement controller = other.gameObject.GetComponent<ThirdPersonMovement>();
            if (controller != null)
            {
                controller.isAtHackatron = false;
                controller.HackatronEvent -= StartCamera;
                StopAllCoroutines();
                resetMainCamera();
            }
        }
    }
}
