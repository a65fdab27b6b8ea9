/*
 * Sends a player who walks into this door's trigger to another scene by passing the door object's
 * name and tag to the SceneChanger found at start. If no SceneChanger exists, the door does
 * nothing.
 */
using UnityEngine;

public class OuterDoorTrigger : MonoBehaviour
{

    private SceneChanger sceneChanger;

    // Start is called before the first frame update
    void Start()
    {
        sceneChanger = FindObjectOfType<SceneChanger>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" && sceneChanger!=null)
        {
            sceneChanger.LoadSceneFromDoor(gameObject.name, gameObject.tag);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {

        }
    }
}
