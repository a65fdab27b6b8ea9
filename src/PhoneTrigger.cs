/*
 * Lets a player use a phone. Entering the trigger shows an emote on that player's
 * PlayerDialogManager and arms the phone. Releasing Return then asks the local client's Player to
 * look up the phone item at ItemIndex and disarms it until the next entry. Leaving hides the
 * emote.
 */
using UnityEngine;
using Mirror;

public class PhoneTrigger : MonoBehaviour
{

    public bool inTrigger;

    public int ItemIndex;

    public PlayerDialogManager playerDialogManager;

    // Start is called before the first frame update
    void Start()
    {
        

    }

    // Update is called once per frame
    void Update()
    {
        if (inTrigger)
        {

            if (Input.GetKeyUp(KeyCode.Return)) // start
            {
                // The Player comes from the local connection, not from the collider that entered.
                Player _player = NetworkClient.connection.identity.GetComponent<Player>();
                _player.LookUpPhoneItem(ItemIndex);
                inTrigger = false;
            }
   
        }

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            playerDialogManager = other.gameObject.GetComponent<PlayerDialogManager>();
            playerDialogManager.ShowEmote();
            inTrigger = true;
          
        }
    }


    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            playerDialogManager = other.gameObject.GetComponent<PlayerDialogManager>();
            playerDialogManager.HideEmote();
            inTrigger = false;
        }
    }
}
