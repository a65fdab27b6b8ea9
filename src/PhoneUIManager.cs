/*
 * Runs the phone panel where a player judges a WorldItem. SetContent stores the item and its index
 * and shows either the text message view or the Duo menu. The Report and Ignore buttons call
 * CheckAnswer with true or false. A correct answer disables the item and sends it back through the
 * local Player's SetWorldItem with the stored index. Either way a pass or fail result is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using GameProtobuf;
using Mirror;

public class PhoneUIManager : MonoBehaviour
{

    private string pass = "[PASS]";
    private string fail = "[FAIL]";

    public GameProtobuf.WorldItem gameItem;

    public int ItemIndex;

    public Button ExitBtn;

    public Text ResultContent;
    public Text FromContent;
    
    private int answerIndex;

    public GameObject DialogBox;
    public Text DialogText;
    public Button DialogExitBtn;
    public Button TxtShowBtn;
    public Button TxtIgnoreBtn;
    public Button TxtReportBtn;

    public GameObject DuoMenu;
    public Button DuoIgnoreBtn;
    public Button DuoReportBtn;

    // Start is called before the first frame update
    void Start()
    {
        // Start runs only if the panel is active when the scene begins. It wires every button and
        // then hides the panel.
        ExitBtn.onClick.AddListener(() =>
        {
            CloseMenu();
        });

        DialogExitBtn.onClick.AddListener(() =>
        {
            CloseTxtDialog();
        });

        TxtShowBtn.onClick.AddListener(() =>
        {
            OpenTxtDialog();
        });

        TxtIgnoreBtn.onClick.AddListener(() =>
        {
            CheckAnswer(false);
        });

        TxtReportBtn.onClick.AddListener(() =>
        {
            CheckAnswer(true);
        });

        DuoIgnoreBtn.onClick.AddListener(() =>
        {
            CheckAnswer(false);
        });

        DuoReportBtn.onClick.AddListener(() =>
        {
            CheckAnswer(true);
        });

        ResultContent.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }


    public void SetContent(GameProtobuf.WorldItem item, int index)
    {
        Debug.Log("PHONE SetContent " + item.Type.ToString());

        CloseDuoDialog();
        CloseTxtDialog();
        TxtShowBtn.gameObject.SetActive(false);

        gameItem = item;
        ItemIndex = index;
        // Type 12 items fill the sender and body text from keyed dialog entries and offer the show
        // button. Type 4 opens the Duo menu. Any other type leaves both views hidden, although the
        // item and index are still stored.
        if (item.Type == 12)
        {
            // A later entry with the same key overwrites an earlier one, and a missing key leaves
            // the previous item's text in place.
            foreach (DialogMap mapItem in item.Dialog)
            {
                if (mapItem.Key == "from")
                {
                    FromContent.text = "From: " + mapItem.Value;
                }
                if (mapItem.Key == "body")
                {
                    DialogText.text = mapItem.Value;
                }

            }

            TxtShowBtn.gameObject.SetActive(true);


        }
        else if (item.Type == 4)
        {
            OpenDuoDialog();
        }
        else
            return;

    }

    public void OpenTxtDialog()
    {
        DialogBox.SetActive(true);
        TxtIgnoreBtn.gameObject.SetActive(true);
        TxtReportBtn.gameObject.SetActive(true);
    }

    public void CloseTxtDialog()
    {
        DialogBox.SetActive(false);
        TxtIgnoreBtn.gameObject.SetActive(false);
        TxtReportBtn.gameObject.SetActive(false);
    }

    public void OpenDuoDialog()
    {
        TxtShowBtn.gameObject.SetActive(false);

        DuoMenu.SetActive(true);
    }

    public void CloseDuoDialog()
    {

        DuoMenu.SetActive(false);

    }

    public void CheckAnswer(bool isMalicious)
    {
        // A null item always counts as a fail.
        if (gameItem != null
            && gameItem.IsMalicious == isMalicious)
        {
            ResultContent.text = pass;
            ResultContent.color = new Color32(51, 241, 150, 255);

            Player _player = NetworkClient.connection.identity.GetComponent<Player>();
            if (_player != null)
            {
                // Marked disabled before sending, so the Player receives the solved state together
                // with the index given to SetContent.
                gameItem.Enabled = false;
                _player.SetWorldItem(gameItem, ItemIndex);

            }


        }
        else
        {
            ResultContent.text = fail;
            ResultContent.color = new Color32(255, 148, 0, 255);
        }

        ResultContent.gameObject.SetActive(true);
        // Both sub-dialogs close after any answer, so each showing accepts only one answer.
        CloseTxtDialog();
        CloseDuoDialog();
    }

    public void DisplayDialog()
    {
        // Hides the phone and routes a fixed message through the shared DialogManager instead.
        this.gameObject.SetActive(false);
        GameObject gameUI = GameObject.FindGameObjectWithTag("GameUI");
        if (gameUI != null)
        {
            DialogManager dialogManager = gameUI.GetComponent<DialogManager>();
            dialogManager.SetDialogContent("It looks like I already solved this one.");
            dialogManager.OpenDialogMenu();
        }

    }

    public void OpenMenu()
    {
        gameObject.SetActive(true);
        CloseTxtDialog();
        TxtShowBtn.gameObject.SetActive(true);
    }

    private void CloseMenu()
    {
        gameObject.SetActive(false);
        ItemIndex = 0;
        ResultContent.gameObject.SetActive(false);
        CloseTxtDialog();
        CloseDuoDialog();
        TxtShowBtn.gameObject.SetActive(true);
    }
}
