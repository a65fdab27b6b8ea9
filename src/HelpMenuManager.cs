using UnityEngine;
using UnityEngine.UI;

using TMPro;

public class HelpMenuManager : MonoBehaviour
{
    public Button ExitGameBtn;
    // Start is called before the first frame update
    void Start()
    {
        ExitGameBtn.onClick.AddListener(() =>
        {
            CloseMenu();
        });
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void CloseMenu()
    {
        gameObject.SetActive(false);
    }

}
