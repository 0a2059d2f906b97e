/*
 * Full-screen noise image effect reached through the static instance: playShortNoise runs a few
 * timed bursts and playLongNoise toggles a continuous noise, both enabling the component. Each
 * frame new random noise parameters are drawn and blitted through a copy of the material; when
 * neither flag is set the pass copies the image unchanged and disables itself.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class CameraNoiseEffect : MonoBehaviour 
{
    public static CameraNoiseEffect instance;

    public Material material;        

    Material cloneMat;

    [SerializeField]
    float noisewidth;
    
    float powerRange;    

    Vector4 param = new Vector4(0,0,0,0);

    float power = 0f;

    [SerializeField]
    bool shortNoise, longNoise;

	const float xRange = 0.25f;
    [SerializeField]
	float shortNoisePeriod = 0.3f;
    [SerializeField]
	int shorNoiseWave = 3;
    [SerializeField]
	float shortNoisePower = 0.3f;

    [SerializeField]
    float longNoisePower = 0.6f;

    [SerializeField]
    float shortNoiseWaitPeriod = 0.3f;

	private void Awake() 
    {
        instance = this;
    }

    void OnDestroy()
    {        
        instance = null;
    }

	void Start()
    {
        enabled = false;
        powerRange = longNoisePower;
        // Working on a copy keeps the shared material asset unchanged.
        cloneMat = new Material(material);
	}

    void Update()
    {
        calculateRenderProperty();
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if(cloneMat == null)
        {
            enabled = false;
            Graphics.Blit(source, destination);
            return;
        }

        if(!shortNoise && !longNoise)
        {
            enabled = false;
            Graphics.Blit(source, destination);
            return;
        }

        calculateRenderProperty();
	    
        cloneMat.SetVector("_Noise", param);	
	    cloneMat.SetFloat("_Power", power);
	    Graphics.Blit(source, destination, cloneMat);
    }

    void calculateRenderProperty()
    {
        // Integer Random.Range excludes 4, so the horizontal offset is one of 0, 0.25, 0.5 or
        // 0.75.
        int range = Random.Range(0,4);
		float _xAmount = range * xRange;
		float _yAmount = Random.Range(0f , 1.0f);
        float w = Random.Range(0, noisewidth);
        float w2 = Random.Range(0, noisewidth);

        param = new Vector4(_xAmount, _yAmount, w, w2);
        // Strength is drawn between half and all of powerRange; e.g. playShortNoise(2) with
        // shortNoisePower 0.3 gives 0.3 to 0.6.
        power = Random.Range(powerRange / 2, powerRange);
    }

    public void playShortNoise(float multiply = 1)
    {
        enabled = true;
        powerRange = shortNoisePower * multiply;
        StartCoroutine(shortNoiseCoroutine());
    }

    public void playLongNoise(bool b)
    {
        longNoise = b;
        enabled = true;
        powerRange = longNoisePower;
    }

    /// <summary>
    /// With the defaults this runs 3 bursts of 0.3 s on and 0.3 s off, 1.8 s in all, then restores
    /// the long-noise strength.
    /// </summary>
    IEnumerator shortNoiseCoroutine()
    {
        for(int i = 0 ; i < shorNoiseWave ; i ++)
        {
            shortNoise = true;
            enabled = true;
            yield return new WaitForSeconds(shortNoisePeriod);
            shortNoise = false;
            // A long noise that is still playing keeps the component enabled.
            enabled = longNoise;
            yield return new WaitForSeconds(shortNoiseWaitPeriod);
        }

        powerRange = longNoisePower;
    }
}
