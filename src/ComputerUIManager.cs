/*
 * Hub for the desk computer panel. Start wires the buttons, locks the panel and caches the player
 * camera, then hides the panel and its sub-panels. The Set*Content methods pass WorldItem data to
 * the email, terminal, login popup and Jello sub-managers. Email and terminal buttons are enabled
 * only once their content arrives. CloseMenu hides everything, restores the player camera and
 * resets each sub-panel for the next desk visit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameProtobuf;

public class ComputerUIManager : MonoBehaviour
{
    public GameObject EmailMenu;
    public GameObject TerminalMenu;
    public GameObject PopupMenu;
    public GameObject JelloMenu;

    public Button EmailOpenBtn;
    public Button TerminalOpenBtn;
    public Button PopupOpenBtn;
    public Button ExitBtn;

    /// <summary>
    /// Start and CloseMenu set this flag; Unlock clears it.
    /// </summary>
    public bool IsLocked = false;

    public GameObject VirtualCamera;
    public GameObject MainCamera;

    void Start()
    {
        EmailOpenBtn.onClick.AddListener(() => {
            OpenMenu(EmailMenu);
        });
        // Email and terminal stay disabled until SetEmailContent or SetCryptoContent supplies
        // content, while the popup button is always clickable.
        EmailOpenBtn.interactable = false;

        TerminalOpenBtn.onClick.AddListener(() => {
           OpenMenu(TerminalMenu); 
        });
        TerminalOpenBtn.interactable = false;
        
        PopupOpenBtn.onClick.AddListener(() => {
           OpenMenu(PopupMenu); 
        });
        
        ExitBtn.onClick.AddListener(() => {
            CloseMenu();
        });

        IsLocked = true;
        // The camera is cached here because FindGameObjectWithTag skips inactive objects, and
        // DeskTrigger later deactivates this camera. resetMainCamera relies on this cached
        // reference to turn it back on.
        MainCamera = GameObject.FindGameObjectWithTag("PlayerCamera");
        // The panel hides itself right after setup. Later activations do not repeat Start, so the
        // listeners are added only once.
        this.gameObject.SetActive(false);

        EmailMenu.SetActive(false);
        TerminalMenu.SetActive(false);
        JelloMenu.SetActive(false);
        
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Closing also disables the email and terminal buttons again. Each sub-panel is reset, so
    /// content from one desk does not carry over to the next. IsLocked is set again only when a
    /// popup panel exists.
    /// </summary>
    private void CloseMenu()
    {
        this.gameObject.SetActive(false);
        resetMainCamera();

        if(PopupMenu != null)
        {
            PopupMenu.GetComponent<PopupUIManager>().Reset();
            IsLocked = true;
        }

        if(EmailMenu != null)
        {
            EmailOpenBtn.interactable = false;
            EmailMenu.GetComponent<EmailUIManager>().Reset();
        }

        if(TerminalMenu != null)
        {
            TerminalOpenBtn.interactable = false;
            TerminalMenu.GetComponent<TerminalUIManager>().Reset();
        }

        if(JelloMenu != null)
        {
            JelloMenu.GetComponent<JelloUIManager>().Reset();
        }
    }

    public void resetMainCamera()
    {
        VirtualCamera.SetActive(false);
        MainCamera.SetActive(true);
    }

    private void OpenMenu(GameObject target)
    {
        if(!IsLocked && target != PopupMenu)
        {
            target.SetActive(true);
            return;
        }
        if(target == PopupMenu)
        {
            target.SetActive(true);
        }
    }

    public void Lock()
    {
        IsLocked = true;
    }

    public void Unlock()
    {
        Debug.Log("UNLOCKING");
        IsLocked = false;
    }

    /// <summary>
    /// Does nothing when there is no email panel. Otherwise it enables the email button and passes
    /// the item and its index to EmailUIManager.
    /// </summary>
    public void SetEmailContent(GameProtobuf.WorldItem item, int index)
    {
        if(EmailMenu == null)
        {
            return;
        }
        EmailOpenBtn.interactable = true;

        EmailMenu.GetComponent<EmailUIManager>().SetContent(item, index);
    }
    public void SetLoginContent(GameProtobuf.WorldItem item, int index)
    {
        if(PopupMenu == null)
        {
            return;
        }

        PopupMenu.GetComponent<PopupUIManager>().SetContent(item, index);
    }
    public void SetCryptoContent(GameProtobuf.WorldItem item, int index)
    {
        if(TerminalMenu == null)
        {
            return;
        }

        TerminalOpenBtn.interactable = true;
        TerminalMenu.GetComponent<TerminalUIManager>().SetContent(item, index);
    }

    /// <summary>
    /// Passes the list of strings to the login popup.
    /// </summary>
    public void SetGenericContent(List<string> passwordManager)
    {
        if(PopupMenu == null)
        {
            return;
        }

        PopupMenu.GetComponent<PopupUIManager>().SetGenericContent(passwordManager);
    }

    /// <summary>
    /// Unlike email and terminal, the Jello panel opens as soon as its content arrives.
    /// </summary>
    public void SetJelloContent(GameProtobuf.WorldItem item, int index)
    {
        if(JelloMenu == null)
        {
            return;
        }
        JelloMenu.GetComponent<JelloUIManager>().SetContent(item, index);
        JelloMenu.SetActive(true);
    }

}
