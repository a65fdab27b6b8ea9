/*
 * Runs a password popup whose dropdown lists a placeholder plus the given passwords. Submitting
 * compares the chosen text either with the "password" entry of a world item set by SetContent or,
 * when no item is set, with a fixed phrase. A match unlocks the computer UI. In the item case, the
 * item is also marked disabled and handed to the local Player with its index. Every public entry
 * point and the submit handler return early unless the local connection has an identity whose
 * Player component is the local player.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Mirror;
using GameProtobuf;

public class PopupUIManager : MonoBehaviour
{
    // Start is called before the first frame update
    public Button ExitBtn;
    public Button SubmitBtn;
    public GameProtobuf.WorldItem gameItem;
    /// <summary>
    /// Chooses which branch CheckAnswer takes; only SetContent sets it and only Reset clears it, so
    /// an item stays in effect across popups until Reset.
    /// </summary>
    public bool IsSetGameItem = false;
    public int worldItemIndex = 0;
    public ComputerUIManager computerUIManager;

    public Dropdown dropDown;

    private List<Dropdown.OptionData> dropDownList = new List<Dropdown.OptionData>();

    void Start()
    {
        ExitBtn.onClick.AddListener(() => { CloseMenu(); });
        SubmitBtn.onClick.AddListener(() => { CheckAnswer(); });
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetGenericContent(List<string> passwordManager)
    {
        // Same local-player guard as in SetContent and CheckAnswer: with no connection, no
        // identity, no Player or a non-local Player, nothing changes.
        if(NetworkClient.connection == null || NetworkClient.connection.identity == null)
        {
            return;
        }

        Player player = NetworkClient.connection.identity.GetComponent<Player>();
        if(player == null)
        {
            return;
        }

        if(!player.isLocalPlayer)
        {
            return;
        }

        // Options are rebuilt from scratch with the placeholder at index 0, so password i appears
        // at dropdown index i + 1; passwords ["a", "b"] give "Choose Password", "a", "b".
        dropDown.ClearOptions();

        // add default option for dropdown
        dropDownList = new List<Dropdown.OptionData>();
        Dropdown.OptionData option = new Dropdown.OptionData();
        option.text = "Choose Password";
        dropDownList.Add(option);

        foreach (string password in passwordManager)
        {
            Dropdown.OptionData op = new Dropdown.OptionData();
            op.text = password;
            dropDownList.Add(op);
        }

        foreach (Dropdown.OptionData op in dropDownList)
        {
            dropDown.options.Add(op);
        }
    }

    public void SetContent(GameProtobuf.WorldItem target, int index)
    {
        if(NetworkClient.connection == null || NetworkClient.connection.identity == null)
        {
            return;
        }

        Player player = NetworkClient.connection.identity.GetComponent<Player>();
        if(player == null)
        {
            return;
        }

        if(!player.isLocalPlayer)
        {
            return;
        }

        // Kept only for CheckAnswer, which writes the item back under this same index.
        gameItem = target;
        worldItemIndex = index;
        IsSetGameItem = true;
    }   
    
    private void CheckAnswer()
    {
        if(NetworkClient.connection == null || NetworkClient.connection.identity == null)
        {
            return;
        }

        Player player = NetworkClient.connection.identity.GetComponent<Player>();
        if(player == null)
        {
            return;
        }

        if(!player.isLocalPlayer)
        {
            return;
        }

        // dropDown.value indexes the option list, so leaving the placeholder selected submits its
        // text and is compared like any other answer.
        string answer = dropDown.options[dropDown.value].text;

        if(IsSetGameItem)
        {
            // Only entries with key "password" count, and the loop stops at the first one whose
            // value equals the answer, so one match unlocks once even if several entries agree.
            foreach(DialogMap pair in gameItem.Dialog)
            {
                if(pair.Key == "password" && String.Equals(pair.Value, answer)) 
                {
                    computerUIManager.Unlock();
                    // The item is disabled before it is passed to the Player together with
                    // worldItemIndex.
                    gameItem.Enabled = false;
                    player.SetWorldItem(gameItem, worldItemIndex);
                    break;
                }
            }
        }
        else // generic caller
        {
            Debug.Log("POPMENU: " + answer);
            // The generic branch only unlocks the computer UI; no world item is changed.
            if(String.Equals("northwind adventure ctf 2!", answer))
            {
                computerUIManager.Unlock();       
            }
        }

        // The popup closes on wrong answers as well, so a failed pick needs the popup shown again
        // to retry.
        CloseMenu();
    }

    private void CloseMenu()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the popup again and returns it to the generic branch until the next SetContent.
    /// </summary>
    public void Reset()
    {
        gameObject.SetActive(true);
        IsSetGameItem = false;
    }
}
