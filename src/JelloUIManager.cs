/*
 * Panel for interacting with one world item. SetContent stores the item and its index, unlocks the
 * computer UI while hiding its popup, and passes every "dialog" entry to the DialogManager. The
 * submit button's CheckAnswer disables the stored item, sends it back through Player.SetWorldItem,
 * shows the popup again and opens the dialog menu; both steps act only for the local player.
 */
using Mirror;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class JelloUIManager : MonoBehaviour {
    public Button ExitBtn;
    public Button SubmitBtn;
    /// <summary>
    /// gameItem, worldItemIndex and IsSetGameItem are set together in SetContent. Reset clears only
    /// the flag and leaves the stored item in place.
    /// </summary>
    public GameProtobuf.WorldItem gameItem;
    public bool IsSetGameItem;
    public int worldItemIndex;

    public ComputerUIManager computerUIManager;

    // Start is called before the first frame update
    void Start() {
        ExitBtn.onClick.AddListener(() =>
        {
            CloseMenu();
        });
        SubmitBtn.onClick.AddListener(() =>
        {
            CheckAnswer();
        });
    }

    // Update is called once per frame
    void Update() {
    }

    public void SetContent(GameProtobuf.WorldItem target, int index)
    {
        if (NetworkClient.connection == null || 
            NetworkClient.connection.identity == null)
        {
            return;
        }

        Player player = NetworkClient.connection.identity.GetComponent<Player>();
        if (player == null)
        {
            return;
        }

        if (!player.isLocalPlayer)
        {
            return;
        }

        computerUIManager.Unlock();
        computerUIManager.PopupMenu.SetActive(false); 

        gameItem = target;
        worldItemIndex = index;
        IsSetGameItem = true;

        // Dialog is a key/value collection, and each entry whose key is "dialog" is handed to the
        // DialogManager in turn.
        foreach (var i in target.Dialog)
        {
            if (i.Key == "dialog")
            {
                GameObject dialogObject = GameObject.FindGameObjectWithTag("GameUI");
                if (dialogObject != null)
                {
                    DialogManager dialogManager = dialogObject.GetComponent<DialogManager>();
                    dialogManager.SetDialogContent(i.Value);
                }
            }
        }
    }

    private void CheckAnswer()
    {
        if (NetworkClient.connection == null ||
            NetworkClient.connection.identity == null)
        {
            return;
        }

        Player player = NetworkClient.connection.identity.GetComponent<Player>();
        if (player == null)
        {
            return;
        }

        if (!player.isLocalPlayer)
        {
            return;
        }

        // Unless SetContent has run or the inspector assigned a value, there is no item to submit.
        if (gameItem == null)
        {
            return;
        }

        // The flag is cleared before the call, so the item passed to the player already carries
        // the disabled state.
        gameItem.Enabled = false;
        player.SetWorldItem(gameItem, worldItemIndex);
        computerUIManager.PopupMenu.SetActive(true);

        GameObject dialogObject = GameObject.FindGameObjectWithTag("GameUI");
        if (dialogObject != null)
        {
            DialogManager dialogManager = dialogObject.GetComponent<DialogManager>();
            dialogManager.OpenDialogMenu();
        }
    }

    private void CloseMenu()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Unity also calls a method with this name in the editor when the component is first added or
    /// reset.
    /// </summary>
    public void Reset()
    {
        this.gameObject.SetActive(false);
        IsSetGameItem = false;
    }
}
