/*
 * Draws the current weapon's magazine as a grid of bullet images, with full sprites for remaining
 * rounds and used sprites for spent ones. SetWeapon picks the sprite set for the weapon type,
 * sizes the grid cells from the full sprite and makes sure enough slot images exist. SetCount then
 * repaints the slots. Slots are only ever added, never removed, and those past the magazine size
 * are hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIAmmoCount : MonoBehaviour
{
    private GridLayoutGroup m_BulletGrid;
    private UIIngameResources.SpriteSet spriteSet;
    private List<Image> bulletImgs = new List<Image>();
    public List<Sprite> bulletSprites;
    //使用可能な弾数の最大値（スロット数
    private int maxAmmor;

    private Image ammorImageModel;

    /// <summary>
    /// -1 means no count has been drawn yet, so the next SetCount always repaints.
    /// </summary>
    private int lastCount = -1;

    private GridLayoutGroup BulletGrid
    {
        get
        {
            if (m_BulletGrid == null)
            {
                m_BulletGrid = transform.GetOrAddComponent<GridLayoutGroup>();
            }
            return m_BulletGrid;
        }
    }

    /// <summary>
    /// 何発残弾があるか
    /// </summary>
    /// <param name="count"></param>
    public void SetCount(int count)
    {
        //何も変わってないなら処理はいらない
        if (count == lastCount)
        {
            return;
        }

        lastCount = count;
        for (int i = 0; i < bulletImgs.Count; i++)
        {
            Image img = bulletImgs[i];
            // With 6 slots and a count of 4, slots 0 to 3 get the full sprite and slots 4 and 5
            // get the used one.
            if (i < count)
            {
                img.sprite = spriteSet.full;
            }
            else
            {
                img.sprite = spriteSet.used;
            }
        }
    }

    /// <summary>
    /// 照準が合わさっている武器
    /// </summary>
    /// <param name="i_Weapon"></param>
    public void SetWeapon(AWeapon i_Weapon)
    {
        if (i_Weapon == null)
        {
            return;
        }

        spriteSet = CMonoSingleton<UIIngameResources>.Instance.GetSetForWeaponType(i_Weapon.WeaponDef.WeaponType);
        //塗りつぶしのスプライトから大きさを求める
        var rect = spriteSet.full.rect;
        BulletGrid.cellSize = new Vector2(rect.width, rect.height);
        BulletGrid.spacing = new Vector2(1, 1);

        // Weapons without IUseAmmoWeapon only update spriteSet and the cell size; the existing
        // slots keep their sprites and visibility.
        IUseAmmoWeapon ammoWeapon = i_Weapon as IUseAmmoWeapon;
        //残弾持つ
        if (ammoWeapon != null)
        {
            //スロットの数と弾数が変われば
            if (bulletImgs.Count != ammoWeapon.MaxMagazineAmmoCount)
            {
                // A single inactive template image is created under the grid the first time, and
                // later slots are cloned from it, so they start inactive.
                if (bulletImgs.Count <= 0)
                {
                    GameObject obj = new GameObject();
                    obj.transform.SetParent(BulletGrid.transform);
                    obj.transform.localScale = Vector3.one;
                    obj.transform.localPosition = Vector3.zero;
                    Image img = obj.AddComponent<Image>();
                    img.raycastTarget = false;
                    ammorImageModel = img;
                    ammorImageModel.gameObject.SetActive(false);
                }

                // Only slots beyond the largest magazine seen so far are added: going from 6 to 8
                // adds slots 6 and 7, and going back to 6 adds none.
                for (int i = maxAmmor; i < ammoWeapon.MaxMagazineAmmoCount; i++)
                {
                    //BulletGrid に置いた弾丸の雛形を複製する
                    Image img = Instantiate(ammorImageModel, BulletGrid.transform);
                    bulletImgs.Add(img);
                }
                maxAmmor = Mathf.Max(maxAmmor, ammoWeapon.MaxMagazineAmmoCount);

                // Forces the following SetCount to repaint even if the round count is unchanged.
                lastCount = -1;
            }

            for (int i = 0; i < bulletImgs.Count; i++)
            {
                bulletImgs[i].gameObject.SetActive(i < ammoWeapon.MaxMagazineAmmoCount);
            }

            SetCount(ammoWeapon.MagazineAmmoCount);
        }
    }

    /// <summary>
    /// Maps each listed weapon type to a fixed index in bulletSprites, so the list order must
    /// follow these cases; any other value returns null.
    /// </summary>
    private Sprite GetTypeBullet(EWeaponType inWeaponType)
    {
        switch (inWeaponType)
        {
            case EWeaponType.Unknown:
                return bulletSprites[0];
            case EWeaponType.AssaultRifle:
                return bulletSprites[1];
            case EWeaponType.Shotgun:
                return bulletSprites[2];
            case EWeaponType.Handgun:
                return bulletSprites[3];
            case EWeaponType.RocketLauncher:
                return bulletSprites[4];
            case EWeaponType.HandGrenade:
                return bulletSprites[5];
            case EWeaponType.GrenadeLauncher:
                return bulletSprites[6];
            case EWeaponType.SniperRifle:
                return bulletSprites[7];
            case EWeaponType.SubmachineGun:
                return bulletSprites[8];
        }
        return null;
    }
}
