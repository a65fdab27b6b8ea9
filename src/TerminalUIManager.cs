/*
 * Drives a terminal panel that shows cipher text from a world item's dialog entries and checks the
 * player's typed answer against the stored plaintext. SetContent must run first to supply the item
 * and its index. CheckAnswer then shows a pass or fail label; on a match, it disables the item and
 * hands it back through the local Player's SetWorldItem. Both methods do nothing unless the client
 * connection's identity is the local Player.
 */
using Mirror;
using UnityEngine;
using UnityEngine.UI;
using GameProtobuf;

public class TerminalUIManager : MonoBehaviour
{
    public GameProtobuf.WorldItem gameItem;
    public int worldItemIndex;

    public Text ResultContent;
    public Button ExitBtn;
    public Button ReportBtn;
    public Text BodyText;
    public InputField InputText;
    private string pass = "[PASS]";
    private string fail = "[FAIL]";
    private string plainText;

    void Start()
    {
        ExitBtn.onClick.AddListener(() => { CloseMenu(); });
        ResultContent.gameObject.SetActive(false);
        ReportBtn.onClick.AddListener(() => { CheckAnswer(); });

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetContent(GameProtobuf.WorldItem target, int index)
    {
        if (NetworkClient.connection == null || NetworkClient.connection.identity == null)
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

        gameItem = target;
        worldItemIndex = index;
        // Entries are matched by key, so if a key repeats the last value is kept, and a missing
        // key leaves the earlier text in place.
        foreach (DialogMap map in target.Dialog)
        {
            if (map.Key == "cipher")
            {
                BodyText.text = map.Value;
            }

            if (map.Key == "plaintext")
            {
                // The plaintext is lowercased here and the input is lowercased in CheckAnswer, so
                // letter case is ignored; for example, an input of "Open" matches a stored "OPEN".
                plainText = map.Value.ToLower();
            }
        }

    }

    private void CheckAnswer()
    {
        if (NetworkClient.connection == null || NetworkClient.connection.identity == null)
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

        if (gameItem == null)
        {
            return;
        }

        if (InputText.text.ToLower() == plainText)
        {
            ResultContent.text = pass;
            ResultContent.color = new Color32(51, 241, 150, 255);

            // Disabling the item is what counts as solving it, and SetWorldItem carries that state
            // together with the index saved in SetContent.
            gameItem.Enabled = false;
            player.SetWorldItem(gameItem, worldItemIndex);

        }
        else
        {
            ResultContent.text = fail;
            ResultContent.color = new Color32(255, 148, 000, 255);
        }

        ResultContent.gameObject.SetActive(true);
    }

    private void CloseMenu()
    {
        gameObject.SetActive(false);
        ResultContent.gameObject.SetActive(false);
        InputText.Select();
        InputText.text = "";
    }

    public void Reset()
    {
        ResultContent.gameObject.SetActive(false);
    }
}
