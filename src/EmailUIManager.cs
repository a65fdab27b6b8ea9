/*
 * Shows one email-style world item in a panel and lets the local player judge it. SetContent must
 * run first: it stores the item and its index, then fills or hides each text field from the item's
 * key/value Dialog pairs. The Ignore and Report buttons, wired in Start, call CheckAnswer with
 * false or true. A correct answer marks the item disabled and sends it back through the Player
 * with the stored index. SetContent and CheckAnswer both return without effect unless a local
 * Player sits on the client connection.
 */
using UnityEngine;
using UnityEngine.UI;
using Mirror;
using GameProtobuf;

public class EmailUIManager : MonoBehaviour
{
    public Button ExitBtn;
    public Button IgnoreBtn;
    public Button ReportBtn;
    public Text FromText;
    public Text BodyText;
    public Text SubjectText;
    public Text LinkText;
    public Text PopupText1;
    public Text PopupText2;

    /// <summary>
    /// Set by SetContent and read by CheckAnswer; while it is null, button presses change nothing.
    /// </summary>
    public GameProtobuf.WorldItem gameItem;
    /// <summary>
    /// Passed back unchanged to Player.SetWorldItem together with gameItem.
    /// </summary>
    public int worldItemIndex;
    public Text ResultContent;
    private string pass = "[PASS]";
    private string fail = "[FAIL]";

    void Start()
    {
        ExitBtn.onClick.AddListener(() =>
        {
            CloseMenu();
        });

        // The result label starts hidden and only appears once an answer has been given.
        ResultContent.gameObject.SetActive(false);

        IgnoreBtn.onClick.AddListener(() =>
        {
            CheckAnswer(false);
        });

        ReportBtn.onClick.AddListener(() =>
        {
            CheckAnswer(true);
        });
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetContent(GameProtobuf.WorldItem target, int index)
    {
        // These four guards stop the panel from filling when there is no connection, no identity,
        // no Player on the identity, or a Player that is not the local one.
        if (NetworkClient.connection == null)
        {
            return;
        }
        if (NetworkClient.connection.identity == null)
        {
            return;
        }
        Player player = NetworkClient.connection.identity.GetComponent<Player>();
        if (player == null)
        {
            return;
        }
        if (player.isLocalPlayer == false)
        {
            return;
        }
        // Every optional field is hidden first so that fields from a previously shown item do not
        // linger; only keys present in this item turn their fields back on.
        FromText.gameObject.SetActive(false);
        SubjectText.gameObject.SetActive(false);
        BodyText.gameObject.SetActive(false);
        LinkText.gameObject.SetActive(false);
        PopupText1.gameObject.SetActive(false);
        PopupText2.gameObject.SetActive(false);

        gameItem = target;
        worldItemIndex = index;

        // Keys are matched exactly and are case-sensitive, unknown keys are ignored, and a
        // repeated key lets its last value win. For example, Dialog [from=x, body=y] shows
        // "from:x" and y, and leaves subject, link and both popups hidden.
        foreach (DialogMap item in target.Dialog)
        {
            if (item.Key == "from")
            {
                FromText.gameObject.SetActive(true);
                FromText.text = "from:" + item.Value;
            }
            if (item.Key == "subject")
            {
                SubjectText.gameObject.SetActive(true);
                SubjectText.text = "subject:" + item.Value;
            }
            if (item.Key == "body")
            {
                BodyText.gameObject.SetActive(true);
                BodyText.text = item.Value;
            }
            if (item.Key == "link")
            {
                LinkText.gameObject.SetActive(true);
                LinkText.text = item.Value;
            }
            if (item.Key == "popup1")
            {
                PopupText1.gameObject.SetActive(true);
                PopupText1.text = item.Value;
            }
            if (item.Key == "popup2")
            {
                PopupText2.gameObject.SetActive(true);
                PopupText2.text = item.Value;
            }
            // A "dialog" entry is not shown in this panel; it is handed to the DialogManager on
            // the GameUI-tagged object.
            if (item.Key == "dialog")
            {
                GameObject ui = GameObject.FindGameObjectWithTag("GameUI");
                if (ui != null)
                {
                    DialogManager dialog = ui.GetComponent<DialogManager>();
                    dialog.SetDialogContent(item.Value);
                }
            }
        }
    }

    /// <summary>
    /// isMalicious is the player's verdict: true from Report and false from Ignore.
    /// </summary>
    private void CheckAnswer(bool isMalicious)
    {
        if (NetworkClient.connection == null)
        {
            return;
        }
        if (NetworkClient.connection.identity == null)
        {
            return;
        }
        Player player = NetworkClient.connection.identity.GetComponent<Player>();
        if (player == null)
        {
            return;
        }
        if (player.isLocalPlayer == false)
        {
            return;
        }
        if(gameItem != null)
        {
            // A pass needs the verdict to equal the item's flag, such as Report on an item whose
            // IsMalicious is true.
            if (gameItem.IsMalicious == isMalicious)
            {
                ResultContent.text = pass;
                ResultContent.color = new Color32(51, 241, 150, 255);
                // Only a correct verdict disables the item and pushes it to the Player; after a
                // wrong one the item stays enabled and can be answered again.
                gameItem.Enabled = false;
                player.SetWorldItem(gameItem, worldItemIndex);
            }
            else
            {
                ResultContent.text = fail;
                ResultContent.color = new Color32(255, 148, 0, 255);            
            }
            ResultContent.gameObject.SetActive(true);

            // The dialog menu opens after either outcome.
            GameObject ui = GameObject.FindGameObjectWithTag("GameUI");
            if (ui != null)
            {
                DialogManager dialog = ui.GetComponent<DialogManager>();
                dialog.OpenDialogMenu();
            }
        }
    }
    private void CloseMenu()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Clears all text, hides the result label and closes the panel, but keeps gameItem and
    /// worldItemIndex.
    /// </summary>
    public void Reset()
    {
        FromText.text = "";
        BodyText.text = "";
        SubjectText.text = "";
        LinkText.text = "";
        PopupText1.text = "";
        PopupText2.text = "";
        ResultContent.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }
}
