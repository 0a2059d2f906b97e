/*
 * Cover with a second health pool for hits above a set height; once that pool is empty all damage
 * goes to base health, and an upper-destroyed model replaces the level models except at the last
 * level.
 */
using UnityEngine;

public class TwoLayerCover : CFieldObject {
    private float subHealth;
    /// <summary>
    /// Height above the object's origin splitting lower and upper hits; also offsets the upper
    /// effect.
    /// </summary>
    [SerializeField]
    private float secondLayerHeight;

    [SerializeField]
    private float maxHealthRatio = 1f;  // 体力の割合

    [SerializeField]
    private GameObject upperDestroyedLevel, upperDestroyEffect;

    bool explordSubHeald = false;
	// Use this for initialization
	protected override void Start () {
        base.Start();
        // With MaxHealth 100 and ratio 0.5 the upper pool starts at 50.
        subHealth = maxHealthRatio * base.MaxHealth;
        createSubLayerEffect();
	}

    void createSubLayerEffect() {
        bool detect = upperDestroyedLevel == null || upperDestroyEffect == null;
        if (detect) return;

        GameObject obj = Instantiate(upperDestroyEffect);
        obj.transform.SetParent(upperDestroyedLevel.transform);
        obj.transform.localPosition = Vector3.up * secondLayerHeight + this.CenterPosition;
    }

    protected override void AddHealth_Impl(ref SAddHealthInfo i_Info)
    {
        base.AddHealth_Impl(ref i_Info);
        // The upper pool gets the same amount with no cap here.
        subHealth += i_Info.addHealth;
    }

    protected override void calculateDamage(ETakeDamageLevel eTakeDamageLevel, ref SDamageInfo i_Info)
    {
        // The world Y of the hit is compared with the object's Y plus the height. Hits at or below
        // it, or any hit after the upper pool is empty, use base health.
        bool paramater = i_Info.vPosition.y <= transform.position.y + secondLayerHeight || isSubHealth0();
        if (paramater) {
            base.calculateDamage(eTakeDamageLevel, ref i_Info);
            return;
        }
        bool origin = isSubHealth0();
        subHealth -= i_Info.damage;
        subHealth = Mathf.Max(subHealth, 0f);
        bool current = isSubHealth0();
        // This branch runs only while the pool is above zero, so the flag ends true just on the
        // hit that empties it, e.g. 30 left and 50 damage.
        explordSubHeald = origin == false ? current : false; 
    }

    protected override void updateLevelModel(int i_Level, int maxLevel)
    {
        var showUpperDestroyed = (maxLevel-1 != i_Level && isSubHealth0());
        for (int i = 0; i < maxLevel; i++)
        {
            GameObject level = m_DestroyLevelModels[i];
            // Needs at least maxLevel entries; null entries are skipped.
            if (level != null) level.SetActive(i == i_Level && !showUpperDestroyed);
        }
        if (upperDestroyedLevel != null) upperDestroyedLevel.SetActive(showUpperDestroyed);
    }

    bool isSubHealth0() {
        return subHealth <= 0f;
    }


    private void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawCube(transform.position + Vector3.up * secondLayerHeight, new Vector3(1.5f,0.03f,1.5f));
    }
}
