/*
 * Scene-wide access point, via the static instance, for setting the assigned light's rotation,
 * color and intensity and for turning on fog with a given color and start and end distances.
 */
using UnityEngine;

public class EnvironmentSkyController : MonoBehaviour
{
    public static EnvironmentSkyController instance;

    public Light worldLight;

	void Awake()
    {
        instance = this;
	}

    void OnDestroy()
    {
        instance = null;
    }

    public void setLightInfo(Quaternion rotation, Color lColor, float intensity)
    {
        worldLight.transform.rotation = rotation;
        worldLight.color = lColor;
        worldLight.intensity = intensity;
    }    

    public void setSkyFog(Color col, float start, float end)
    {
        RenderSettings.fogColor = col;
        RenderSettings.fogStartDistance = start;
        RenderSettings.fogEndDistance = end;
        RenderSettings.fog = true;
    }
}
