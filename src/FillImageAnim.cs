/*
 * Replays a fill animation each time the object is enabled. The image's authored fillAmount
 * becomes the target, the fill drops to zero, and after 0.2 seconds a coroutine raises it frame by
 * frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FillImageAnim : MonoBehaviour
{
    [SerializeField]
    Image loadingFill;

    [Range(0.0f, 0.9f)]
    [SerializeField]
    public float defaultFill;

    private void OnEnable()
    {
        if (loadingFill == null)
        {
            loadingFill = transform.GetChild(0).GetComponent<Image>();
        }
        // The inspector value of defaultFill is always replaced by the image's current fill.
        defaultFill = loadingFill.fillAmount;
        loadingFill.fillAmount = 0f;
        Invoke("Delay", 0.2f);
    }

    private void OnDisable()
    {
        loadingFill.fillAmount = defaultFill;
    }

    private void Delay()
    {
        StartCoroutine(loading());
    }

    IEnumerator loading()
    {
        while (loadingFill.fillAmount < defaultFill)
        {
            // The fill grows by 0.02 per frame, so a target of 0.5 takes 25 frames.
            loadingFill.fillAmount += 0.02f;
            yield return null;
        }
        yield return 0;
    }
}
