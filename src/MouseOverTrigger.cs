/*
 * Shows targetObject only while the pointer is over this object, using the event-system enter and
 * exit callbacks, and hides it at start so it appears only on hover.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MouseOverTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public GameObject targetObject;

    // Start is called before the first frame update
    void Start()
    {
        targetObject.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        targetObject.SetActive(true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        targetObject.SetActive(false);
    }
}
