/*
 * Spawns and manages the home-screen character. A pawn is built for a user character ID, given
 * tap, rotation, distortion and collider components, parented under this object, posed in a random
 * idle and equipped with its first weapon slot that yields a weapon. The details panel is
 * refreshed from the same save data. Visibility changes go through the CharacterDisappearEffect,
 * and the effect's material cache is refreshed after anything that changes the pawn's appearance.
 * HomeSceneUIStatus simply pairs an animation property with an on/off state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class HomeSceneUIStatus
{
    public HomeSceneAnimationProperty property;
    public bool state = true;

    public HomeSceneUIStatus(HomeSceneAnimationProperty prop, bool stat)
    {
        this.property = prop;
        this.state = stat;
    }
}

public class HomeSceneCharacterController : MonoBehaviour
{
    #region public member field

    /// <summary>
    /// Null until a pawn has been spawned; only this class assigns it.
    /// </summary>
    public CEventPlayerPawn currentCharacter
    {
        get;
        private set;
    }

    public Vector3 CharacterStandbyPosition
    {
        get
        {
            // Returns zero rather than failing when no pawn exists.
            if (currentCharacter == null) return Vector3.zero;
            return currentCharacter.HomeOffset;
        }
    }

    [SerializeField]
    private GameObject distortionEffectPrefab;
    #endregion
    #region private member field

    [SerializeField]
    private GameObject backgroundPannel;
    [SerializeField]
    private Transform characterLookAtTarget;
    [SerializeField]
    private float characterRotationSpeed;


    [SerializeField]
    private CharacterDisappearEffect transparent;

    [SerializeField]
    private HomeSceneCharacterDetails characterPanelController;

    private GameObject createdWeapon;

    public CharacterDisappearEffect Transparent { get { return transparent; } }
    public HomeSceneCharacterDetails CharacterPanel { get { return characterPanelController; } }




    public BoxCollider characterCollider;

    

    private Transform trans;
    /// <summary>
    /// -1 marks that no character has been requested yet; it is compared against new IDs to avoid
    /// respawning the same character.
    /// </summary>
    private int characterID = -1;
    #endregion

    private void Start()
    {
        trans = transform;
        // The pawn counts as visible from the start, so a first call to hide it actually animates.
        currentVisibility = true;
    }


    public IEnumerator InstantiateEventPlayerPawnCoroutine(Action callback = null)
    {
        // Waits one frame before spawning; the callback runs only after the pawn has been set up.
        yield return null;
        InstantiateCurrentEventPlayerPawn();
        if(callback != null)
        {
            callback();
        }
    }


    /// <summary> instantiate current pawn to the game </summary>
    private void InstantiateCurrentEventPlayerPawn()
    {
        CUserData userData = CMonoSingleton<CSaveDataManager>.Instance.UserData;
        InstantiateEventPlayerPawn(userData.PlayCharacterId);
        currentVisibility = true;
    }

    /// <summary> Instantiate Character </summary>
    /// <param name="charaId"></param>
    public void InstantiateEventPlayerPawn(int charaId)
    {
        if (currentCharacter != null)
        {
            // Requesting the ID that is already loaded returns early, so the pawn is not rebuilt
            // and the details panel is not refreshed.
            if(characterID == charaId)
            {
                return;
            }
            else
            {   // when have existed character, destroy it first, then reload the character according to the character Id
                Destroy(currentCharacter.gameObject);
            }
        }
        CUserData userData = CMonoSingleton<CSaveDataManager>.Instance.UserData;
        // The ID is recorded before the data lookup, so it is updated even when no data is found
        // and nothing is spawned.
        characterID = charaId;

        // create character
        IUserCharacterData charaData = userData.GetCharacterData(charaId);
        if(charaData == null)
        {   //when no character is found in data, end the operation
            return;
        }
        Type scriptType = null;
        currentCharacter = CEventPlayerPawn.InstantiateEventPlayerPawn(false, charaData, scriptType, Vector3.zero, Quaternion.identity, false, false);
        currentCharacter.setPlayIdleAnimationOnEnable(true);

        // Wiring must come before the details update and material caching so that all components
        // and the pose are in place first.
        setupPawnData(currentCharacter);
        setupBackgroundPannel(currentCharacter);
        updateCharacterDetails(charaId);


        transparent.cachMaterial();
    }

    /// <summary> add a controller on pawn, set pawn to child of container, set the position and rotation of pawn </summary>
    /// <param name="pawn"></param>
    private void setupPawnData(CEventPlayerPawn pawn)
    {
        if (pawn == null)
        {
            return;
        }
        DistortionCursorController distortionController = pawn.GetOrAddComponent<DistortionCursorController>();
        distortionController.prefabs = distortionEffectPrefab;

        BoxCollider collider = pawn.GetOrAddComponent<BoxCollider>();
        characterCollider = collider;
        // With center y 1.5 and height 3, the box spans y 0 to 3 in the pawn's local space.
        collider.center = new Vector3(0, 1.5f, 0);
        collider.size = new Vector3(1, 3, 1);
        collider.gameObject.layer = GameDef.LayerIndex_Character;

        EventCharacterTapMotionController tapController = pawn.GetOrAddComponent<EventCharacterTapMotionController>();
        // The background panel must already carry this component; it is fetched, not added, and is
        // pointed at the same pawn so both tap targets drive it.
        EventCharacterTapMotionController backPannleTapController = backgroundPannel.GetComponent<EventCharacterTapMotionController>();
        tapController.setPlayerPawn(pawn);
        backPannleTapController.setPlayerPawn(pawn);

        EventCharacterRotationController rotationController = pawn.gameObject.AddComponent<EventCharacterRotationController>();
        // Rotation uses this controller's transform and the configured speed.
        rotationController.setRotationData(transform, characterRotationSpeed);

        pawn.setDefaultEyeLookAtTransform(characterLookAtTarget);
        pawn.eyesLookAtDefaultTransform();

        // Uses the transform cached in Start, so Start must have run before the first spawn.
        pawn.transform.SetParent(trans);
        pawn.transform.forward = trans.forward;
        pawn.transform.localPosition = Vector3.zero;

        // Integer range 0 to 2 picks one of three idle postures; the default branch covers 2.
        int random = UnityEngine.Random.Range(0, 3);
        pawn.ChangeExpressionWithMouth(CEventPlayerAnimator.EExpression.Normal, false);
        switch (random)
        {
            case 0:
                pawn.PlayerAnimator.ChangePosture(CEventPlayerAnimator.EPosture.MenuIdle_01, false);
                break;
            case 1:
                pawn.PlayerAnimator.ChangePosture(CEventPlayerAnimator.EPosture.MenuIdle_02, false);
                break;
            default:
                pawn.PlayerAnimator.ChangePosture(CEventPlayerAnimator.EPosture.MenuIdle_03, false);
                break;
        }
        pawn.StartCoroutine(setWeaponCoroutine(pawn));
    }
    /// <summary> set up character's weapon </summary>
    private IEnumerator setWeaponCoroutine(CEventPlayerPawn pawn)
    {
        // Tries slots 0 to 3 in order and stops at the first one that leaves the pawn holding a
        // weapon.
        for (int i = 0; i < 4; i++)
        {
            bool waiting = true;
            while (waiting)
            {
                // The slot call is repeated every frame until its callback clears the waiting
                // flag.
                pawn.SetWeaponBySlot(i, true, (weapon) => { waiting = false; }, false);
                yield return null;
            }
            if (pawn.CurrentWeapon != null)
            {
                break;
            }
        }
        yield return null;
        // After one more frame the disappear effect is reset and its materials re-cached with the
        // weapon now in place.
        transparent.ResetImmediate();
        transparent.cachMaterial();
    }
    /// <summary> setup the pawn background pannel
    /// add an eventCharacterRotationController on background pannel
    /// </summary>
    private void setupBackgroundPannel(CEventPlayerPawn pawn)
    {
        EventCharacterRotationController rotationController = backgroundPannel.AddComponent<EventCharacterRotationController>();
        rotationController.setRotationData(transform, characterRotationSpeed);
    }

    /// <summary> report to server about which character is used </summary>
    private void reportServerUsedCharacter(int charaId)
    {
        ICharacterDef def = CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef(charaId);
        // Only sends when the definition passes its validity check; the character type is sent as
        // an int.
        if (def.CheckValid<ICharacterDef>())
        {
            CMonoSingleton<CWebSocketManager>.Instance.Send(new Pb.PBLastCharacter((int)def.CharaType), null, null, EWebSockSelect.Request);
        }
    }

    /// <summary> refresh character detail page </summary>
    public void updateCharacterDetails(int charaId)
    {
        CUserData userData = CMonoSingleton<CSaveDataManager>.Instance.UserData;
        if (userData == null)
        {
            return;
        }
        IUserCharacterData charaData = userData.GetCharacterData(charaId);
        if(charaData == null)
        {
            // when no chara data is found, return the method
            return;
        }
        ICharacterDef characterDef = CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef(charaData.CharacterId);
        // The level is derived from the character's experience; the panel adds 1 when displaying
        // it.
        int characterLevel = characterDef.CalcLevel(charaData.Exp);

        characterPanelController.setCharacterDetails(characterDef, characterLevel);

        RefreshEquipment(charaId);
    }
    /// <summary> refresh current character's equipment </summary>
    public void RefreshEquipment()
    {
        // Needs a spawned pawn, since it reads the ID from currentCharacter.
        RefreshEquipment(currentCharacter.CharacterDef.Id);
    }
    public void RefreshEquipment(int charaId)
    {
        CUserData userData = CMonoSingleton<CSaveDataManager>.Instance.UserData;
        if (userData == null)
        {
            return;
        }
        // retrieve character data
        IUserCharacterData charaData = userData.GetCharacterData(charaId);

        if(charaData == null)
        {
            // when no character data is found, end the method
            return;
        }

        ICharacterDef characterDef = CMonoSingleton<CResourceManager>.Instance.DB.GetCharacterDef(charaData.CharacterId);
        List<IUserWeaponData> weaponList = new List<IUserWeaponData>();
        // Always adds four entries, null for empty slots, so list index i matches weapon slot i in
        // the panel.
        for (int i = 0; i < 4; ++i)
        {
            long belongingID = charaData.GetWeaponBelongingId(i);
            IUserWeaponData weaponData = CMonoSingleton<CSaveDataManager>.Instance.UserData.GetWeaponData(belongingID);
            if (weaponData == null)
            {
                weaponList.Add(null);
            }
            else
            {
                weaponList.Add(weaponData);
            }
        }
        characterPanelController.setEquipmentDetails(weaponList);
    }

    /// <summary> change hone scene character's weapon </summary>
    /// <param name="weaponId"></param>
    public void changeWeapon(int weaponId)
    {
        if (currentCharacter == null)
        {
            Debug.Log("============================================");
            Debug.Log("no character found");
            return;
        }
        // Loading is asynchronous; once done, the weapon is stored and hideWeapon keeps it hidden
        // if the character is currently hidden.
        currentCharacter.SetWeaponAsync(weaponId, true, delegate (AWeapon weapon) {
            createdWeapon = weapon.gameObject;
            hideWeapon(); },false);
    }

    /// <summary> Change cloth of character </summary>
    /// <param name="clothId"></param>
    public void changeCloth(int clothId)
    {
        if (currentCharacter == null)
        {
            Debug.Log("============================================");
            Debug.Log("no character found");
            return;
        }
        currentCharacter.LoadClothes(clothId);
        // The effect's materials are re-cached after the clothes change.
        Transparent.cachMaterial();
    }
    public void RemoveCharacterCloth(EClothesPosition clothPosition)
    {
        if (currentCharacter == null)
        {
            Debug.Log("============================================");
            Debug.Log("no character found");
            return;
        }
        currentCharacter.RemoveClothes(clothPosition);
        Transparent.cachMaterial();
    }
    /// <summary> Get current Character's cloth set </summary>
    /// <returns></returns>
    public CClothesSet getClothesSet()
    {
        if (currentCharacter == null)
        {
            return null;
        }
        return currentCharacter.CurrentClotesSet;
    }

    #region character dispear/show
    // keep track of visibility of character
    private bool currentVisibility;
    /// <summary> set visibility of character </summary>
    /// <param name="visible">true: visible false: not visible</param>
    public void setCharacterVisibility(bool visible ,bool changeImmediate = false)
    {
        if(visible && currentCharacter == null)
        {
            // Showing with no pawn first asks the scene manager to rebuild it.
            HomeSceneManager.instance.ReInstantiateEventPlayerPawn(true);
        }
        if(characterCollider != null)
        {
            // The collider follows visibility, so a hidden character has its collider disabled.
            characterCollider.enabled = visible;
        }
        // Cancels any pending visibility coroutine, including its delayed pawn check.
        StopAllCoroutines();
        // When the state is unchanged, the effect is snapped to its end state instead of animating
        // again.
        if(currentVisibility == visible)
        { 
            transparent.StopAllCoroutines();
            if(!visible)
            {
                Transparent.DisappearImmediate();
            }
            else 
            {
                Transparent.ResetImmediate();
            }
            return;
        }
        currentVisibility = visible;
        StartCoroutine(setCharacterVisibilityCoroutine(visible, changeImmediate));
    }

    /// <summary> use a coroutine to start effect </summary>
    /// <param name="visibility"></param>
    /// <returns></returns>
    private IEnumerator setCharacterVisibilityCoroutine(bool visibility, bool changeImmediate = false)
    {
        transparentAction(visibility, changeImmediate);
        // Waits the effect's full duration plus one frame before checking whether the pawn still
        // exists.
        yield return new WaitForSeconds(transparent.TotalTransTime + Time.deltaTime);
        if(currentCharacter == null)
        {
            HomeSceneManager.instance.ReInstantiateEventPlayerPawn();
        }
    }
    #endregion
    #region  weapon dispear/show
    public void hideWeapon()
    {
        // Acts only when a weapon has been created and the character is hidden; otherwise the
        // weapon is left as is.
        bool _needHide = createdWeapon != null && !currentVisibility;
        if (!_needHide)
            return;

        // Reset, re-cache and initialise first so the new weapon's materials join the effect
        // before it is hidden at once.
        transparent.ResetImmediate();
        transparent.cachMaterial();
        Transparent.InitTranspareent();

        transparent.DisappearImmediate();
    }
    #endregion

    /// <summary> on show/dissapear character handler </summary>
    /// <param name="visibility"></param>
    /// <param name="immediate">should change immediate</param>
    private void transparentAction(bool visibility, bool immediate = false)
    {
        // Stops running effect coroutines so a fade in progress cannot finish after the new one
        // starts.
        transparent.StopAllCoroutines();
        if (visibility)
        {   // visible character
            if (immediate)
            {
                Transparent.ResetImmediate();
            }
            else
            {
                transparent.stopTransparent();
            }
        }
        else
        {   // not visible character
            // Hiding switches the effect to its disappear shader and initialises it before fading
            // or snapping.
            transparent.changeShaderPath("TALLERIA/Home/Character/Disappear");
            transparent.InitTranspareent();
            if (immediate)
            {
                transparent.DisappearImmediate();
            }
            else
            {
                transparent.startTransparent();
            }
        }
    }

}
