/*
 * Installs the assigned material as the scene skybox on Awake, then each frame sets its _Rotation
 * property to elapsed game time multiplied by RotationPerSecond.
 */
using Mirror;
using Unity;
using UnityEngine;

public class SkyboxManager : MonoBehaviour
{
    public Material Skybox;
    public float RotationPerSecond = 1f;

    protected void Update()
    {
        RenderSettings.skybox.SetFloat("_Rotation", Time.time * RotationPerSecond);
    }

    public void Awake()
    {
        RenderSettings.skybox = Skybox;
        RenderSettings.skybox.SetFloat("_Rotation", 0);
    }
}
