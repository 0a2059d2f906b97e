/*
 * Animates a ring mesh's material from two independent clocks. Update scrolls the main texture
 * horizontally every frame, while a never-ending coroutine ramps the material's "_Frame" float
 * from 0 to 1 and back over roundTime seconds each way. Each time "_Frame" reaches an end, only
 * the offset pair not in use at that end is re-rolled and both pairs are pushed together as
 * "_MainOffset". The offsets are picked from a grid of offsetUnit steps.
 */
using UnityEngine;

public class HomeBackgroundRingTextureController : MonoBehaviour
{
    [SerializeField]
    private MeshRenderer ringMeshRenderer;

    [SerializeField]
    private Vector2 offsetUnit = new Vector2(0.5f, 0.125f);

    [SerializeField]
    private Vector2 maxOffsetMultiplier = new Vector2(4, 8);

    [SerializeField]
    private float roundTime;

    [SerializeField, Range(0, 1)]
    private float textureOffsetSpeed;

    private Vector2 firstOffet;
    private Vector2 secondOffset;

    private float countTime = 0;
    private float mainTexOffset = 0;

    private static string mainTex = "_MainTex";
    private static string mainOffsetName = "_MainOffset";

    private void Start()
    {
        StartCoroutine(animateRingCoroutine());
    }

    private void Update()
    {
        // Wraps by resetting to 0 instead of subtracting 1, so an offset of 1.02 restarts at 0,
        // not 0.02.
        mainTexOffset += Time.deltaTime * textureOffsetSpeed;
        if (mainTexOffset > 1f)
        {
            mainTexOffset = 0;
        }
        applyMaterialOffset(new Vector2(mainTexOffset, 0));
    }

    private void initOffset()
    {
        firstOffet = randomOffset();
        secondOffset = randomOffset();
    }

    private void randomFirstOffset()
    {
        firstOffet = randomOffset();
    }

    private void randomSecondOffset()
    {
        secondOffset = randomOffset();
    }

    private Vector2 randomOffset()
    {
        // Integer Random.Range excludes its upper bound, so with the defaults x is 0 to 3 steps of
        // 0.5 (0 to 1.5) and y is 0 to 7 steps of 0.125 (0 to 0.875).
        int xRandom = Random.Range(0, (int)maxOffsetMultiplier.x);
        int yRandom = Random.Range(0, (int)maxOffsetMultiplier.y);
        Vector2 random = new Vector2(offsetUnit.x * xRandom, offsetUnit.y * yRandom);
        return random;
    }

    private void applyMaterialOffset(Vector2 t)
    {
        ringMeshRenderer.material.SetTextureOffset(mainTex, t);
    }

    private void applyMainOffset()
    {
        // Packs both pairs into one Vector4: first offset in x,y and second offset in z,w.
        ringMeshRenderer.material.SetVector(mainOffsetName,
        new Vector4(firstOffet.x, firstOffet.y,
            secondOffset.x, secondOffset.y));
    }

    private System.Collections.IEnumerator animateRingCoroutine()
    {
        float t = 0;
        while (true)
        {
            t = 0;
            while (t < roundTime)
            {
                // The ramp advances in fixedDeltaTime steps rather than per frame; a roundTime of
                // 0 skips the loop and jumps straight to the end value.
                float frame = Mathf.Lerp(0, 1, t / roundTime);
                setMaterialFloat(frame);
                yield return new WaitForSeconds(Time.fixedDeltaTime);
                t += Time.fixedDeltaTime;
            }
            setMaterialFloat(1);
            // "_Frame" is held at 1 here, so the second offset is re-rolled while the first is the
            // one being blended toward 1.
            randomSecondOffset();
            applyMainOffset();
            yield return new WaitForSeconds(Time.fixedDeltaTime);

            t = 0;
            while (t < roundTime)
            {
                float frame = Mathf.Lerp(1, 0, t / roundTime);
                setMaterialFloat(frame);
                yield return new WaitForSeconds(Time.fixedDeltaTime);
                t += Time.fixedDeltaTime;
            }
            setMaterialFloat(0);
            // At "_Frame" 0 the first offset is re-rolled instead, so the change happens on the
            // side that is then fully weighted away.
            randomFirstOffset();
            applyMainOffset();
            yield return new WaitForSeconds(Time.deltaTime);
        }

    }

    private void setMaterialFloat(float val)
    {
        ringMeshRenderer.material.SetFloat("_Frame", val);
    }

}
