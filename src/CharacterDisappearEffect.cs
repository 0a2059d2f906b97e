/*
 * Dissolves a character in two stages on the materials the base class prepares: first a tint
 * strength ramps up, then a pattern threshold ramps until the model is gone; appearing runs the
 * same ramps backwards and ends by restoring the saved shaders. Each start or stop cancels any
 * running ramp first, so the two directions never write the same properties at once, and the
 * immediate methods jump straight to the end states.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class CharacterDisappearEffect : CPlayerTransparent 
{
    [SerializeField]
    Color grossColor;

    [SerializeField]
    Texture pattern;

    [SerializeField]
    float grossPeriod;

    [SerializeField]
    float disappearPeriod;

    [SerializeField]
    float destinyGrossPower= 1f;

    [SerializeField]
    float destinyPatternThreshHold = 2f;

    public float TotalTransTime
    {
        get
        {
            // Both ramps plus two frames of margin; e.g. 0.5 s and 1.0 s at 0.016 s per frame give
            // 1.532 s.
            return disappearPeriod + grossPeriod + Time.deltaTime * 2;
        }
    }

    public override void startTransparent()
    {
        StopAllCoroutines();
        StartCoroutine(disappearCoroutine());
    }

    protected override void initTransparentMaterial(Material m)
    {
        var mainTexName = getMaterialMainTexture(m);

        // Materials whose main texture name comes back empty keep their shader.
        if (mainTexName == string.Empty)
            return;

        var mainTex = m.GetTexture(mainTexName);
        // The main texture is read before the swap and set again under _MainTex; both effect
        // values start at 0, so the swap alone shows no change.
        m.shader = transparencyShader;
        m.SetTexture("_MainTex", mainTex);
        m.SetTexture("_Pattern", pattern);
        m.SetColor("_GrossColor", grossColor);
        m.SetFloat("_GrossPower", 0);
        m.SetFloat("_PatternThreshHold", 0);
    }

    protected IEnumerator disappearCoroutine()
    {
        yield return null;
                
        foreach (var mat in oldMaterialList)
        {
            // Clears any threshold left by an interrupted appear before the tint ramp.
            mat.SetFloat("_PatternThreshHold", 0);
        }

        // Fraction i/grossPeriod, e.g. at 0.25 s of 0.5 s the tint is half of destinyGrossPower;
        // the loop stops before the fraction reaches 1.
        for (float i = 0 ; i < grossPeriod; i += Time.deltaTime)
        {
            var grossPower = Mathf.Lerp(0, destinyGrossPower, i / grossPeriod);

            foreach (var mat in oldMaterialList)
            {
                mat.SetFloat("_GrossPower", grossPower);
            }

            yield return new WaitForSeconds(Time.deltaTime);
        }

        for (float i = 0; i < disappearPeriod; i += Time.deltaTime)
        {            
            var threshHold = Mathf.Lerp(0, destinyPatternThreshHold, i / disappearPeriod);

            foreach (var mat in oldMaterialList)
            {
                mat.SetFloat("_PatternThreshHold", threshHold);
            }

            // Passes the same range and the elapsed seconds to shadowTransformation each step.
            shadowTransformation(0, destinyPatternThreshHold, i);   
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }

    public override void stopTransparent()
    {
        StopAllCoroutines();
        StartCoroutine(appearCoroutine());
    }
    private IEnumerator appearCoroutine()
    {
        yield return null;

        foreach (var mat in oldMaterialList)
        {
            // Appear starts from full tint, matching where disappear ends.
            mat.SetFloat("_GrossPower", destinyGrossPower);
        }

        for (float i = 0; i < disappearPeriod; i += Time.deltaTime)
        {
            var threshHold = Mathf.Lerp(destinyPatternThreshHold, 0, i / disappearPeriod);

            foreach (var mat in oldMaterialList)
            {
                mat.SetFloat("_PatternThreshHold", threshHold);
            }

            shadowTransformation(destinyPatternThreshHold, 0, i);
            yield return new WaitForSeconds(Time.deltaTime);
        }

        // Loops stop short of their end value, so explicit writes of 0 finish each ramp.
        foreach (var mat in oldMaterialList)
        {
            mat.SetFloat("_PatternThreshHold", 0);
        }
        
        for (float i = 0; i < grossPeriod; i += Time.deltaTime)
        {
            var grossPower = Mathf.Lerp(destinyGrossPower, 0, i / grossPeriod);

            foreach (var mat in oldMaterialList)
            {
                mat.SetFloat("_GrossPower", grossPower);
            }

            yield return new WaitForSeconds(Time.deltaTime);
        }

        foreach (var mat in oldMaterialList)
        {
            mat.SetFloat("_GrossPower", 0);
        }

        // Restores each material's saved shader and resets its color to white once both ramps are
        // done.
        foreach (var mat in beforeShaders.Keys)
        {
            mat.shader = beforeShaders[mat];
            mat.color = Color.white;
            
        }

    }

    public void DisappearImmediate()
    {
        StopAllCoroutines();

        foreach (var mat in oldMaterialList)
        {
            mat.SetFloat("_GrossPower", destinyGrossPower);
        }

        foreach (var mat in oldMaterialList)
        {
            mat.SetFloat("_PatternThreshHold", destinyPatternThreshHold);
        }

        // Passes 1 where the ramps pass elapsed seconds.
        shadowTransformation(0, destinyPatternThreshHold, 1);
    }

    /// <summary>
    /// Restores the visible state at once; like DisappearImmediate it also stops any running
    /// ramp.
    /// </summary>
    public override void ResetImmediate()
    {
        StopAllCoroutines();

        foreach (var mat in oldMaterialList)
        {
            mat.SetFloat("_PatternThreshHold", 0);
        }

        foreach (var mat in oldMaterialList)
        {
            mat.SetFloat("_GrossPower", 0);
        }

        foreach (var mat in beforeShaders.Keys)
        {
            mat.shader = beforeShaders[mat];
            mat.color = Color.white;
        }
    }
}
