/*
 * A dialog zone. While a player stands inside, it shows an emote on them. When Return is released,
 * it loads this trigger's dialogContent into the DialogManager found on the object tagged GameUI
 * and opens the box.
 */
using UnityEngine;

public class DialogTrigger : MonoBehaviour
{
    public DialogManager dialogManager;
    public PlayerDialogManager playerDialogManager;
    public bool inTrigger;
    public string dialogContent;

    // Start is called before the first frame update
    void Start()
    {
      // If no object is tagged GameUI, dialogManager keeps whatever was assigned in the inspector.
      GameObject UIManager = GameObject.FindWithTag("GameUI");
       if(UIManager == null)
       {
           return;
       }
       dialogManager = UIManager.GetComponent<DialogManager>();

    }

    void Update()
    {
        if(inTrigger == true && Input.GetKeyUp(KeyCode.Return))
        {
            dialogManager.SetDialogContent(dialogContent);
            dialogManager.OpenDialogMenu();
            // Clearing inTrigger stops a later Return press from reopening the dialog; entering
            // the zone again re-arms it.
            inTrigger = false;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            playerDialogManager = other.gameObject.GetComponent<PlayerDialogManager>();
            playerDialogManager.ShowEmote();
            inTrigger = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            playerDialogManager = other.gameObject.GetComponent<PlayerDialogManager>();
            playerDialogManager.HideEmote();
            inTrigger = false;
        }
    }
}
