/*
 * A paged dialog box on the game UI. SetDialogContent splits the text into pages of about
 * sizeOfText characters and shows the first page. Next moves forward and is hidden on the last
 * page. Exit clears the text and hides the box.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using System.Linq;

public class DialogManager : MonoBehaviour
{

    public GameObject DialogMenu;
    public Text textDisplay;

    public Button NextBtn;
    public Button ExitBtn;

    string[] dialogContent;
    /// <summary>
    /// Page width in characters used by Wrap.
    /// </summary>
    public int sizeOfText = 10;

    int currentIndex;

    void Start()
    {
        ExitBtn.onClick.AddListener(() => {
            CloseDialogMenu();
        });
        NextBtn.onClick.AddListener(() => {
            ShowNextPage();
        });

        DialogMenu.SetActive(false);
    }

    void Update()
    {
        
    }

    public void OpenDialogMenu()
    {
         if(DialogMenu != null)
         {
             DialogMenu.SetActive(true);
         }
    }

    public void CloseDialogMenu()
    {
        if (DialogMenu != null)
        {
            textDisplay.text = "";
            DialogMenu.SetActive(false);
        }
    }

    public void ShowNextPage()
    {
        // The index can move past the last page, but showCurrentDialog only displays pages that
        // exist.
        currentIndex++;
        if (currentIndex < dialogContent.Length)
        {
            showCurrentDialog();
        }
    }

    public void SetDialogContent(string content)
    {
        dialogContent = Wrap(content, sizeOfText);
        // With no words there are no pages. The index is then left as it is and showCurrentDialog
        // leaves the text unchanged.
        if(dialogContent.Length != 0)
        {
            currentIndex = 0;
        }
        showCurrentDialog();
    }

    /// <summary>
    /// charCount tracks a running position across the whole text, and each word adds its length
    /// plus one. If a word would reach the max boundary, charCount is first padded to the next
    /// multiple of max, which starts a new group. With max 10, "hi there friend" gives positions 3
    /// and 9 (group 0), then "friend" pads from 9 to 10 and ends at 17 (group 1). The pages are "hi
    /// there" and "friend".
    /// </summary>
    public static string[] Wrap(string text, int max)
    {
        int charCount = 0;
        return text.Split(new []{' '},StringSplitOptions.RemoveEmptyEntries).GroupBy(w => (charCount += (charCount % max + w.Length + 1 >= max ? max - charCount % max : 0) + w.Length + 1) / max).Select(g => string.Join(" ", g.ToArray())).ToArray();
    }
    public void showCurrentDialog()
    {if(currentIndex < dialogContent.Length)
        {
            textDisplay.text = dialogContent[currentIndex];
            // On the last page the Next button is hidden, leaving Exit as the only way on.
            if (currentIndex == dialogContent.Length - 1)
            {
                NextBtn.gameObject.SetActive(false);
            }
            else
            {
                NextBtn.gameObject.SetActive(true);
            }
        }
    }
}
