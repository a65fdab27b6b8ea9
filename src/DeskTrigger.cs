/*
 * A desk zone that moves the view to the computer. When a player with ThirdPersonMovement enters,
 * it marks them as at the keyboard and subscribes StartCamera to their DeskEvent. StartCamera
 * swaps the tagged player camera for a Cinemachine virtual camera aimed at FollowTarget. Two
 * seconds later it shows the computer panel and reports this desk to the local Player. Leaving the
 * zone unsubscribes, cancels a panel still waiting to show, restores the player camera and hides
 * the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Mirror;
using UnityEngine.SceneManagement;

using Cinemachine;

public class DeskTrigger : MonoBehaviour
{
    public string ZoneLabel;
    public GameObject FollowTarget;
    public GameObject VirtualCamera;
    public GameObject MainCamera;
    public GameObject ComputerUIMenu;

    public CinemachineVirtualCamera cinemachineCamera;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void StartCamera()
    {
        // The camera is looked up fresh each time. If it is already inactive, for example after a
        // second desk event at the same desk, the lookup returns null and nothing happens.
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

    /// <summary>
    /// The panel appears only after this wait. The desk is identified to the Player by the active
    /// scene's name and this object's name.
    /// </summary>
    IEnumerator MenuShowDelay()
    {
        yield return new WaitForSeconds(2f);
        ComputerUIMenu.SetActive(true);
        var player = NetworkClient.connection.identity.GetComponent<Player>();
        var sceneName = SceneManager.GetActiveScene().name;
        player.DeskTrigger(sceneName, this.gameObject.name);
    }

    /// <summary>
    /// After StartCamera the player camera is inactive, so this lookup returns null. The cached
    /// reference in ComputerUIManager.resetMainCamera is what actually turns the camera back on.
    /// </summary>
    public void resetMainCamera()
    {
        MainCamera = GameObject.FindGameObjectWithTag("PlayerCamera");
        if (MainCamera != null)
        {
            MainCamera.SetActive(true);
        }

        if (VirtualCamera != null)
        {
            VirtualCamera.SetActive(false);
        }

        if(ComputerUIMenu != null)
        {
            ComputerUIManager comp = ComputerUIMenu.GetComponent<ComputerUIManager>();
            if(comp != null)
            {
                comp.resetMainCamera();
            }
            ComputerUIMenu.SetActive(false);
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            var PC = other.gameObject.GetComponent<ThirdPersonMovement>();
            if(PC != null)
            {
                PC.isAtKeyboard = true;
                // Subscribing on enter and unsubscribing on exit means a player's desk event
                // reaches this desk only while they stand in its zone.
                PC.DeskEvent += StartCamera;
            }
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            var PC = other.gameObject.GetComponent<ThirdPersonMovement>();
            if (PC != null)
            {
                PC.isAtKeyboard = false;
                PC.DeskEvent -= StartCamera;
                // Leaving cancels a panel still waiting to show, and always restores the camera
                // and hides the panel, even if the desk was never used.
                StopAllCoroutines();
                resetMainCamera();
            }
        }
    }
}
