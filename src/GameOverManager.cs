/*
 * Ends the game when the Player-tagged object falls below y -30. IsGameOver makes this fire only
 * once, and the game is cleared through the local networked Player. A timed sequence then shows
 * the game over view, switches cameras and, after two seconds, opens the main menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Mirror;

public class GameOverManager : MonoBehaviour
{
    public GameObject MainCamera;
    public GameObject GameOverCamera;
    public GameObject GameOverView;
    public GameObject SaveMenu;
    public GameObject player;

    public bool IsGameOver;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindWithTag("Player");
        IsGameOver = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Looked up every frame so that a respawned player object is picked up.
        player = GameObject.FindWithTag("Player");

        if (!IsGameOver && player != null && player.transform.position.y < -30)
        {
            StartCoroutine(EventSequence());
            IsGameOver = true;
            NetworkClient.connection.identity.GetComponent<Player>().ClearGame();
        }
    }

    IEnumerator EventSequence()
    {
        GameOverView.SetActive(true);
        // Replaces SaveMenu with the GameUI child named Mainmenu when one is found; otherwise the
        // inspector value is kept.
        GetMainMenu();
        MainCamera.SetActive(false);
        GameOverCamera.SetActive(true);

        yield return new WaitForSeconds(2);

        SaveMenu.SetActive(true);
        GameOverView.SetActive(false);
        yield return null;

    }
    private void GetMainMenu()
    {
        GameObject ui = GameObject.FindGameObjectWithTag("GameUI");
        if (ui != null)
        {
            // Passing true includes inactive children, so a hidden menu is still found.
            Transform[] allChildren = ui.GetComponentsInChildren<Transform>(true);
            foreach (Transform child in allChildren)
            {
                if (child.gameObject.name == "Mainmenu")
                {
                    SaveMenu = child.gameObject;
                    break;
                }
                
            }
        }
    }
}
