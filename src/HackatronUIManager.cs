/*
 * Hackatron progress panel. SetCollectionContent lists the captured flags and fills a progress bar
 * with the share of disabled collections. It switches to the final flag view when a type 15
 * collection carries a flag. Closing the panel also restores the player camera through the
 * HackatronTrigger on the Hacktron-tagged object.
 */
using UnityEngine;
using UnityEngine.UI;
using GameProtobuf;

public class HackatronUIManager : MonoBehaviour
{
    public GameObject FlagMenu;
    public Button ExitBtn;
    public GameObject FinalFlagMenu;
    public Image Fillbar;
    public Text ScrollText;
    public Text FinalFlagText;
    public Text CounterText;

    public GameObject VirtualCamera;
    public GameObject MainCamera;

    void Start()
    {
        ExitBtn.onClick.AddListener(() =>
        {
            CloseMenu();
        });
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetCollectionContent(Google.Protobuf.Collections.RepeatedField<Collection> collections)
    {
        // The final view is hidden on each refresh and reopened below only when it applies.
        FinalFlagMenu.SetActive(false);
        int _count = 0;
        string _flagText = "Captured Flags ...\n\n";
        bool _isFinalTrigger = false;
        string _finalFlag = "";

        foreach (var item in collections)
        {
            Debug.Log("HACKATRON " + item.Ammount + " " + item.Total);
            // A collection with Total 0 adds no flag and never counts toward progress, yet it
            // still counts in the bar's total.
            if (item.Total != 0)
            {   
                if(item.Flag != "" && item.Type != 15)
                {
                    _flagText += item.Flag + "\n";
                }
                if(item.Enabled == false)
                {
                    _count++;
                }
            }
            
            // Type 15 is checked whatever the Total is; if several collections match, the last
            // one's flag wins.
            if (item.Flag != "" && item.Type == 15)
            {
                _isFinalTrigger = true;
                _finalFlag = item.Flag;
            }
        }
        ScrollText.text = _flagText;

        // Skipped for an empty list, so the division never runs with a zero total.
        if(collections.Count > 0)
        {
            UpdateFillBar(_count, collections.Count);
        }
        //Final Flag                          
        if (_isFinalTrigger == true)
        {
            FlagMenu.SetActive(false);
            FinalFlagMenu.SetActive(true);
            FinalFlagText.text = _finalFlag;
        }

    }

    public void UpdateFillBar(int count, int total)
    {
        // For example, 2 counted out of 3 collections gives a fill of about 0.67 and the text
        // "2|3".
        Fillbar.fillAmount = (float)count / (float)total;
        CounterText.text = count.ToString() + "|" + total.ToString();
    }

    public void OpenMenu()
    {
        gameObject.SetActive(true);
    }
    public void CloseMenu()
    {
        gameObject.SetActive(false);
        resetMainCamera();
    }
    public void resetMainCamera()
    {
        GameObject device = GameObject.FindGameObjectWithTag("Hacktron");
        if (device == null)
        {
            return;
        }
        HackatronTrigger hackatron = device.GetComponent<HackatronTrigger>();
        // Uses the cameras cached by HackatronTrigger, because the deactivated player camera
        // cannot be found by tag.
        VirtualCamera = hackatron.VirtualCamera;
        MainCamera = hackatron.MainCamera;
        if(VirtualCamera != null && MainCamera != null)
        {
            VirtualCamera.SetActive(false);
            MainCamera.SetActive(true);
        }
        
    }    
}
