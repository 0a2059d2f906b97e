/*
 * Lets a serialized brightness value drive the _Brightness property of this object's Image
 * material, including in edit mode. Start replaces the Image's material with a new copy and loads
 * the copy's current value into brightness, overwriting the serialized one. Update writes
 * brightness to the copy only when it differs from the last value written.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class CSP_Brightness : MonoBehaviour
{
    [SerializeField]
    float       brightness;
    float       prevBrightness;
    Material    newMat;
    int         propId;
    bool        bValid;
    const string PARAM_NAME = "_Brightness";

	// Use this for initialization
	void Start ()
    {
        // Imageコンポーネント取得
        Image image = gameObject.GetComponent<Image>();
        if (image.CheckNull()) return;
        
        // マテリアル取得
        Material mat = image.material;
        if (mat.CheckNull()) return;

        // PropertyIDを求める
        propId = Shader.PropertyToID(PARAM_NAME);
        if (!mat.HasProperty(propId)) return;
        
        // マテリアル複製する
        newMat = new Material(mat);
        image.material = newMat;

        // 現在の値を取得
        brightness = prevBrightness = newMat.GetFloat(propId);

        // This is set last, so any early return in Start leaves Update doing nothing.
        bValid = true;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (!bValid || brightness == prevBrightness) return;

        newMat.SetFloat(propId, brightness);
        prevBrightness = brightness;
    }

}
