/*
 * Plays a shared AudioSource every time this object is enabled. The source is found once through
 * the scene object named OnEnableSound and then cached.
 */
using UnityEngine;

public class SoundOnEnable : MonoBehaviour
{
    private AudioSource onEnableSound;

    private void OnEnable()
    {
        if (onEnableSound == null)
        {
            onEnableSound = GameObject.Find("OnEnableSound").GetComponent<AudioSource>();
        }
        onEnableSound.Play();
    }
}
