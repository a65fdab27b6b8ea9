/*
 * Runs a multiple-choice question panel with up to four answer buttons whose indices 0 to 3 are
 * fixed in Start. SetContent copies the question text and choices from a world item, shows one
 * button per choice and turns the answer string into an expected button index. A button click runs
 * CheckAnswer, which shows a pass or fail result. On a pass it also marks the item disabled and
 * sends it to the local Player under ItemIndex. CloseMenu clears that state and hides the buttons
 * again, so SetContent has to be called before each OpenMenu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameProtobuf;
using Mirror;

public class QuestionBoxManager : MonoBehaviour
{
    // Start is called before the first frame update
    public Button ExitBtn;
    public Text QuestionContent;
    public List<Button> AllButtons;
    public List<Text> AllAnswers;
    public Text ResultContent;
    public GameProtobuf.WorldItem gameItem;

    /// <summary>
    /// Expected button index. It is left unchanged when the answer string is not recognised, so it
    /// keeps 0 after CloseMenu or the last recognised value otherwise.
    /// </summary>
    public int answerIndex = 0;
    private string pass = "[PASS]";
    private string fail = "[FAIL]";

    public int ItemIndex = 0;

    void Start()
    {
        ExitBtn.onClick.AddListener(()=>
        {
            CloseMenu();
        });
        ResultContent.gameObject.SetActive(false);
        // Each listener passes its own fixed index; AllButtons must hold at least four entries or
        // Start throws.
        AllButtons[0].onClick.AddListener(()=>
        {
            CheckAnswer(0);
        });
        AllButtons[1].onClick.AddListener(()=>
        {
            CheckAnswer(1);
        });
        AllButtons[2].onClick.AddListener(()=>
        {
            CheckAnswer(2);
        });
        AllButtons[3].onClick.AddListener(()=>
        {
            CheckAnswer(3);
        });

        AllButtons[0].gameObject.SetActive(false);
        AllButtons[1].gameObject.SetActive(false);
        AllButtons[2].gameObject.SetActive(false);
        AllButtons[3].gameObject.SetActive(false);
        // Start hides the panel after wiring, so it stays hidden until OpenMenu.
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetContent(GameProtobuf.WorldItem item, int index)
    {
        gameItem = item;
        ItemIndex = index;
        GameProtobuf.Question question = item.Question;
        QuestionContent.text = question.Dialog;

        // Shows min(button count, choice count) buttons. With 2 choices and 4 buttons, buttons 0
        // and 1 are shown and 2 and 3 stay hidden. AllAnswers needs at least that many entries.
        int size = AllButtons.Count;
        if(question.Choices.Count < size)
        {
            size = question.Choices.Count;
        }
        for(int i  = 0; i < size; i++)
        {
            AllAnswers[i].text = question.Choices[i];
            if(i < AllButtons.Count)
            {
                AllButtons[i].gameObject.SetActive(true);
            }
        }

        // Mapping: "True", "true" and "A" expect button 0; "False", "false" and "B" expect 1; "C"
        // expects 2; "D" expects 3. Any other string falls to default and changes nothing.
        switch(question.Answer)
        {
            case "True":
            case "true":
                answerIndex = 0;
                break;
            case "False":
            case "false":
                answerIndex = 1;
                break;
            case "A":
                answerIndex = 0;
                break;
            case "B":
                answerIndex = 1;
                break;
            case "C":
                answerIndex = 2;
                break;
            case "D":
                answerIndex = 3;
                break;
            default:
                break;
        }
        // Hides the result left over from an earlier question.
        ResultContent.gameObject.SetActive(false);
    }

    public void CheckAnswer(int index)
    {
        Debug.Log("Answer Index: " + index);
        // Compares the clicked button index with the expected one. The panel stays open either
        // way, and the result label is shown below in a colour that differs between pass and fail.
        if(answerIndex == index)
        {
            
            ResultContent.text = pass;
            ResultContent.color = new Color32(51, 241, 150, 255);
            // The Player comes from the local connection, not from the clicked UI. A pass with no
            // Player component shows the result but leaves the item unchanged.
            Player player = NetworkClient.connection.identity.GetComponent<Player>();
            
            if(player != null)
            {
                gameItem.Enabled = false;
                player.SetWorldItem(gameItem, ItemIndex);
            }
        }
        else
        {
            ResultContent.text = fail;
            ResultContent.color = new Color32(255, 148, 0, 255);
        }
        ResultContent.gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides the panel and shows a fixed message through the DialogManager on the object tagged
    /// "GameUI". If no such object exists, only the hiding happens.
    /// </summary>
    public void DisplayDialog()
    {
        gameObject.SetActive(false);
        GameObject dialogMenu = GameObject.FindGameObjectWithTag("GameUI");
        if(dialogMenu != null)
        {
            DialogManager dm = dialogMenu.GetComponent<DialogManager>();
            dm.SetDialogContent("It looks like I already solved this one.");
            dm.OpenDialogMenu();
        }
    }

    public void OpenMenu()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Resets both indices and hides all four buttons so the next question starts with no stale
    /// choices visible.
    /// </summary>
    void CloseMenu()
    {
        gameObject.SetActive(false);
        ItemIndex = 0;
        answerIndex = 0;
        ResultContent.gameObject.SetActive(false);
        AllButtons[0].gameObject.SetActive(false);
        AllButtons[1].gameObject.SetActive(false);
        AllButtons[2].gameObject.SetActive(false);
        AllButtons[3].gameObject.SetActive(false);
    }

    /// <summary>
    /// Detaches the click listeners added in Start from the four buttons.
    /// </summary>
    void OnDestroy()
    {
        AllButtons[0].onClick.RemoveAllListeners();
        AllButtons[1].onClick.RemoveAllListeners();
        AllButtons[2].onClick.RemoveAllListeners();
        AllButtons[3].onClick.RemoveAllListeners();
    }
}
