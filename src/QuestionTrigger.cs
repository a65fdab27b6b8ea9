/*
 * Marks a trigger zone that, while an object tagged "Player" is inside, shows that object's emote.
 * When Return is released, the zone asks the local Player to look up the question with ItemIndex.
 * Leaving the zone hides the emote and disarms it.
 */
using UnityEngine;
using GameProtobuf;
using Mirror;
using Cinemachine;

public class QuestionTrigger : MonoBehaviour
{
    // Start is called before the first frame update
    public bool inTrigger = false;
    public int ItemIndex = 0;
    public PlayerDialogManager playerDialogManager;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // GetKeyUp is true only on the frame the key is released. Clearing inTrigger then allows
        // one request per stay, and re-entering arms the zone again.
        if(inTrigger && Input.GetKeyUp(KeyCode.Return))
        {
            // The request goes through the local connection's Player, not through the collider
            // that entered.
            Player player = NetworkClient.connection.identity.GetComponent<Player>();
            player.LookUpQuestionItem(ItemIndex);
            inTrigger = false;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            // The component is fetched from whichever tagged object entered, and the field is
            // overwritten on each entry and exit.
            playerDialogManager = other.gameObject.GetComponent<PlayerDialogManager>();
            playerDialogManager.ShowEmote();
            inTrigger = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            playerDialogManager = other.gameObject.GetComponent<PlayerDialogManager>();
            playerDialogManager.HideEmote();
            inTrigger = false;
        }
    }
}
