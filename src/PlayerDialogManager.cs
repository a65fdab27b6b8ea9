using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using GameProtobuf;
using TMPro;
using Cinemachine;
public class PlayerDialogManager : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject Emote;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ShowEmote()
    {
        Emote.SetActive(true);
    }

    public void HideEmote()
    {
        Emote.SetActive(false);
    }
}
