/*
 * One-shot full-screen effect: ActivateEffect enables the blit through a material copy, removes
 * the animator and this component after totalTime and lets the game start halfway through.
 */
using UnityEngine;

public class WorldEffect : MonoBehaviour
{
    [SerializeField]
    Material material;

    [SerializeField]
    Animator animator;

    public static WorldEffect instance;    

    Material mat;

    static System.Action bme;

    [SerializeField]
    float darkness = 2;

    [SerializeField]
    float bloomPower = 6;

    [SerializeField]
    float totalTime = 5.6f;

    void Start()
    {
        setupMaterial();                
        enabled = false;

        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    void setupMaterial()
    {
        // A new material from the same shader with copied properties, so LateUpdate edits never
        // touch the asset.
        mat = new Material(material.shader);
        mat.CopyPropertiesFromMaterial(material);
    }

    void LateUpdate()
    {
        mat.SetFloat("_BloomPower", bloomPower);
        mat.SetFloat("_Darkness", darkness);
    }


    public void ActivateEffect()
    {
        enabled = true;

        Destroy(animator, totalTime);
        Destroy(this, totalTime);
        // With the default 5.6 s this sets the start flag after 2.8 s.
        this.DelayAction(totalTime / 2, ()=> CUIInGameHud.Current.m_bCanGameStart = true);
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        Graphics.Blit(source, destination, mat);
    }

}
