/*
 * Runs a server-side bot as a chain of state coroutines. Most states start a pawn action through
 * StartStateCoroutine, wait while that action lasts, and then start State_Idle. Idle ends with an
 * enemy search and then SetEnemyColor, which ranks enemies into CurrentTarget. The decision then
 * passes through CheckSupplayThink, CheckSpecialThink and one of the per-colour Think methods,
 * each of which starts the next state: path move, auto-aim, reload, weapon change, supply, cover,
 * climb-over or a class action. Fields such as CurrentTarget, isHeadShot, isWarningShot,
 * m_NextCoverPoint and m_eCoverDir carry decisions from the Think methods into the states, and
 * random rolls against m_Positiveness and the AI parameters choose between options.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CBotController : APlayerPawnController
{
	/// <summary>
	/// The list is created here rather than in SetupCache, because SetupCache only runs on the
	/// server and FindSuppliableCoverPoint walks this list without a null check.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		m_FriendSupplyBoxList = new List<CSupplyBoxUnit>();
	}

	/// <summary>
	/// SetupAIParam reads m_PlayerPawn, so it has to run after the base class has taken the pawn.
	/// </summary>
	protected override void OnPossess(APawn i_Pawn)
	{
		base.OnPossess(i_Pawn);
		SetupAIParam();
	}

	/// <summary>
	/// A spawn point is usable only if it passes the base rules and is also flagged for bots.
	/// </summary>
	public override bool CanSpawnFrom(CSpawnPoint i_Point)
	{
		if (base.CanSpawnFrom(i_Point) == false)
		{
			return false;
		}

		if (i_Point.m_bCanSpawnBot == false)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Only movement is halted here; the state coroutine that is running is not replaced by this
	/// method.
	/// </summary>
	public override void OnMatchEnd()
	{
		PlayerPawn.StopMovement();
	}

	/// <summary>
	/// The hurt animation always plays. While auto-aiming, damage is banked in TakeDamageStock, and
	/// each full ThresholdDamage in the bank widens the reticle once. Example: threshold 30, stock
	/// 10, hit 75 gives a stock of 85. The loop passes at 85 and at 55, so the reticle grows twice
	/// and leaves 25. Because it grew, the stock is then reset to 0 rather than kept at 25. The
	/// test is strict, so a stock exactly equal to the threshold does nothing.
	/// </summary>
	public override void OnPawnTakeDamage(ref SDamageInfo i_Info)
	{
		EWeaponType eType = CResourceManager.WeaponIdToWeaponType(i_Info.weaponId);
		PlayerPawn.PlayerAnimController.PlayHurtAnimation(ENetTargets.All, eType);

		if (PlayerPawn.CurrentActionId == CPlayerPawn.ActionId_AutoAim)
		{
			// 줌되어있는 상태에서 데미지 입을경우 크로스헤어 커짐
			bool bIsZoomin = false;
			TakeDamageStock += i_Info.damage;
			while (TakeDamageStock > AIParams.ThresholdDamage)
			{
				if (PlayerPawn != null && PlayerPawn.CurrentWeapon != null)
				{
					PlayerPawn.CurrentWeapon.addReticleSize();
					bIsZoomin = true;
				}

				TakeDamageStock -= AIParams.ThresholdDamage;
			}

			// The remainder is kept only when no reticle change happened, for example when the
			// pawn has no weapon; otherwise counting starts again from zero.
			if (bIsZoomin == true)
			{
				TakeDamageStock = 0;
			}
		}
	}

	public override void OnPawnDowned(ref SDamageInfo i_Info)
	{
		ChangeState_Downed(ref i_Info);
	}

	public override void OnPawnDie(ref SDamageInfo i_Info)
	{
		ChangeState_Die(ref i_Info);
	}

	public override void OnPawnActionStarted(int i_NewActionId, int i_PrevActionId)
	{
		base.OnPawnActionStarted(i_NewActionId, i_PrevActionId);

		// The action that the stun interrupted is remembered so that State_Stun can resume the
		// matching state once the stun ends.
		if (i_NewActionId == CPlayerPawn.ActionId_Stun)
		{
			m_ReturnActionId = i_PrevActionId;

			StartStateCoroutine(State_Stun());
		}
	}

	public override void OnPawnActionEnded(int i_EndActionId, int i_NextAction)
	{
		base.OnPawnActionEnded(i_EndActionId, i_NextAction);
	}

	protected override void Start()
	{
		// trans is cached on every peer before the server check, because GetFireWeaponTargetPos,
		// handIdleForward and handAImForward rotate around trans.right.
		trans = transform;

		// On clients Start stops here, so base.Start and the supply box cache run only on the
		// server.
		if (CNetworkManager.Instance.IsServer == false)
			return;

		base.Start();

		SetupCache();
	}

	protected void SetupAIParam()
	{
		// The bot definition is found through an id packed into the bot's user id, and its
		// Positiveness replaces the 0.5 default used by CheckPositive.
		SUserId UserId = m_PlayerPawn.PRI.PRD.UserId;
		int iBotDefId = CNetworkManager.ExtractBotDefIdFromBotUserId(ref UserId);
		IBotDef botDef = CResourceManager.Instance.DB.GetBotDef(iBotDefId);
		m_Positiveness = botDef.Positiveness;
		// Tutorial mode is reset to off each time a pawn is possessed; State_Idle is the place
		// that reads it.
		IsTutorialMode = false;
	}

	protected void SetupCache()
	{
		// Appends every same-team CSupplyBoxUnit among the scene objects to m_FriendSupplyBoxList,
		// which FindSuppliableCoverPoint later searches for the nearest active box.
		GameInfoBase.CheckValidAction((gameInfo) =>
		{
			foreach (ISceneObject sceneObject in gameInfo.SceneObjects)
			{
				CFieldObject fo = sceneObject as CFieldObject;
				if (fo == null)
					continue;

				if (gameInfo.IsSameTeam(fo.TeamId, TeamId) == false)
					continue;

				if ((fo is CSupplyBoxUnit) == false)
					continue;

				m_FriendSupplyBoxList.Add(fo as CSupplyBoxUnit);
			}
		});
	}

	protected override void Update()
	{
		base.Update();

		UpdateClassAction();
	}

	private void UpdateClassAction()
	{
		// Counts the class cooldown down by frame time and clamps it at 0. Example: 0.01 left with
		// a 0.016 frame gives 0. DoClassActionThink and DecideDoClassAction allow a class action
		// only when this reaches 0.
		if (0 < m_ClassActionIntervalRemain)
		{
			m_ClassActionIntervalRemain = Mathf.Max(0, m_ClassActionIntervalRemain - Time.deltaTime);
		}
	}

	public override void OnClassActionExecuted()
	{
		// Restarts the full cooldown after a class action has run.
		m_ClassActionIntervalRemain = m_ClassActionInterval;
	}

	/// <summary>
	/// Clears the move and rescue targets, then reloads the class cooldown length from
	/// ClassCoolTime. A negative value, or missing game info or character data, gives 0. The
	/// remaining time is zeroed so that a class action is available at once, and the bot begins its
	/// default advance.
	/// </summary>
	public override void OnPawnRestarted()
	{
		m_NextCoverPoint = null;
		m_RescueTargetPawn = null;

		CGameInfoBase gameBase = GameInfoBase;
		if ((gameBase != null) && (PlayerPawn.CharacterDef != null))
		{
			m_ClassActionInterval = PlayerPawn.ClassCoolTime;
			if (m_ClassActionInterval < 0)
			{
				m_ClassActionInterval = 0;
			}
		}
		else
		{
			m_ClassActionInterval = 0;
		}

		m_ClassActionIntervalRemain = 0;

		ChangeState_DefaultMove();
	}

	/// <summary>
	/// Aims at the head or the centre of CurrentTarget, depending on isHeadShot. The point is
	/// rotated about the bot's right axis by the muzzle blur angle, pivoting on the bot's position,
	/// and then its original x and z are put back, so blur only changes the height. A radar effect
	/// lowers the rate passed to the gun's ballistic offset. A missing target or weapon definition
	/// returns Vector3.zero.
	/// </summary>
	protected override Vector3 GetFireWeaponTargetPos()
	{
		AWeapon weapon = (PlayerPawn != null) ? PlayerPawn.CurrentWeapon : null;
		IWeaponDef weaponDef = (weapon != null) ? weapon.WeaponDef : null;
		AGun gun = weapon as AGun;

		if ((CurrentTarget.pawn.IsNull() == true) || (weaponDef.IsNull() == true))
		{
			return Vector3.zero;
		}

		Vector3 targetPos = Vector3.zero;

		targetPos = (isHeadShot == false) ? CurrentTarget.pawn.AimCenterPosition : CurrentTarget.pawn.AimHeadShotPosition;

		// 꺾일 각도 및 적용
		Vector2 both2DShotPos = new Vector2(targetPos.x, targetPos.z);

		// The blur angle in degrees is the weapon's current muzzle blur scaled by
		// GameDef.PixelToMuzzleUnit. The minus sign tilts the aim against the positive rotation
		// about trans.right.
		float MuzzleBlurGrade = PlayerPawn.CurrentWeapon.CurrentMuzzleBlur * GameDef.PixelToMuzzleUnit;

		Quaternion WeaponBlurAngleDirection = Quaternion.AngleAxis(-MuzzleBlurGrade, trans.right);

		// 방향이 맞는지 안맞는지는 모름
		targetPos = trans.position + WeaponBlurAngleDirection * (targetPos - trans.position);

		// The x and z saved before rotating are restored, so the rotation contributes only its
		// change in y.
		targetPos.x = both2DShotPos.x;
		targetPos.z = both2DShotPos.y;

		float PSColAdjustableRate = 1.0f;
		CRadarUnit.IEffectParam PCEffectParam;
		if (PlayerPawn.CheckRadarEffect(out PCEffectParam) == true)
		{
			// Example: a ballistic angle rate of 0.3 gives 0.7 here. Clamp01 keeps the result
			// between 0 and 1 even for rates above 1 or below 0.
			PSColAdjustableRate = Mathf.Clamp01(1.0f - PCEffectParam.PawnWeaponBallisticAngleRate);
		}

		if (gun != null)
		{
			targetPos = gun.OffsetBallisticPosition(targetPos, PSColAdjustableRate);
		}

		return targetPos;
	}

	///////////////////////////////////////////////////////////////////////////////////
	//Down
	protected bool ChangeState_Downed(ref SDamageInfo i_Info)
	{
		// Always reports success; the Downed state only stays while the down action runs.
		StartStateCoroutine(State_Downed(i_Info));
		return true;
	}

	protected IEnumerator State_Downed(SDamageInfo i_DamageInfo)
	{
		// If the down action fails to start, the coroutine ends at once and no follow-up state is
		// started from here. The loop-begin callback is deliberately empty.
		CPPA_Down.CStartParams startParams = new CPPA_Down.CStartParams();
		startParams.vPos = PlayerPawn.transform.position;
		startParams.qRot = PlayerPawn.transform.rotation;
		startParams.damageInfo = i_DamageInfo;
		startParams.onLoopAnimBegin = delegate ()
		{
		};
		if (PlayerPawn.StartAction(ENetTargets.All, CPlayerPawn.ActionId_Down, startParams) == true)
		{
			while (PlayerPawn.CurrentActionId == CPlayerPawn.ActionId_Down)
			{
				yield return null;
			}
		}
	}

	///////////////////////////////////////////////////////////////////////////////////
	//Die
	protected bool ChangeState_Die(ref SDamageInfo i_Info)
	{
		// Only the damage attributes are passed on; the rest of the damage info is not needed by
		// the die action.
		StartStateCoroutine(State_Die(i_Info.eDamageAttrs));

		return true;
	}

	protected IEnumerator State_Die(EDamageAttr i_eDamageAttrs)
	{
		{
			// The wait ends on the action's end callback rather than on a change of action id, and
			// the action is then stopped explicitly for all peers.
			bool bActionEnd = false;
			CPPA_Die.CStartParams startParams = new CPPA_Die.CStartParams();
			startParams.vPos = PlayerPawn.transform.position;
			startParams.qRot = PlayerPawn.transform.rotation;
			startParams.eDamageAttrs = i_eDamageAttrs;
			startParams.actionEndNotify = delegate ()
			{
				bActionEnd = true;
			};
			if (PlayerPawn.StartAction(ENetTargets.All, CPlayerPawn.ActionId_Die, startParams) == true)
			{
				while (bActionEnd == false)
				{
					yield return null;
				}

				PlayerPawn.StopAction(ENetTargets.All);
			}
		}

		CGameInfoDefaultInGame gameInfo = GameInfoBase as CGameInfoDefaultInGame;
		if (gameInfo != null)
		{
			// Game info is told that the down animation has finished only when it is the in-game
			// variant.
			gameInfo.InformDownAnimationEnd(this);
		}

		// The coroutine then yields forever, so a dead bot never starts another state from here.
		while (true)
		{
			yield return null;
		}
	}

	///////////////////////////////////////////////////////////////////////////////////
	//Default Move
	public void ChangeState_DefaultMove()
	{
		StartStateCoroutine(DefaultMoveCoroutine());
	}

	/// <summary>
	/// 가장가까운 카운터로 우선 이동.
	/// </summary>
	/// <returns></returns>
	public IEnumerator DefaultMoveCoroutine()
	{
		// 매치가 시작해야 움직임.
		while (AGameInfo.Current == null || !AGameInfo.Current.IsMatchInProgress)
		{
			yield return null;
		}

		// Searches for the nearest forward cover point, starting along the bot's facing with depth
		// 1, 2 and 3, one try per frame. Once depth passes 3, the direction becomes the invalid
		// vector and depth restarts at 1. From then on the direction test is false, so depth keeps
		// rising every frame until a point is accepted.
		Vector3 targetVec = transform.forward;
		int depth = 1;

		while (true)
		{
			if (depth > 3 && !targetVec.IsInvalid())
			{
				targetVec = CVectorExtension.InvalidVector3;
				depth = 1;
			}
			CoverPoint coverPoint = GameInfoBase.MapArea.findClosestForwardPoint(PlayerPawn, targetVec, depth);
			// Once a move state has been started, this search ends, because the move state now
			// drives the bot.
			if (coverPoint != null && ChangeState_PathMoveToTarget(coverPoint))
			{
				yield break;
			}

			depth++;

			yield return null;
		}
	}

	///////////////////////////////////////////////////////////////////////////////////
	// 대기상태
	// isEndless 가 false이면 AI 파라미터에 지정되어있는 WaitTime 을 따름
	protected IEnumerator State_Idle(bool isEndless)
    {
		// In tutorial mode the bot idles without a time limit and is marked discovered, but only
		// locally.
		if (IsTutorialMode)
        {
			isEndless = true;
			PlayerPawn.SetDiscoveryState(ENetTargets.Local, true);
		}

		// Resetting the damage bank means reticle growth from hits counts afresh after each idle.
		TakeDamageStock = 0;

		CPPA_Idle.CStartParams startParams = new CPPA_Idle.CStartParams();
		startParams.vPos = PlayerPawn.transform.position;
		startParams.bSyncForward = true;
		// While idling, the pawn faces along handIdleForward, which points at a non-white target
		// or along the team direction.
		startParams.getPawnForwardVec = handIdleForward;
		PlayerPawn.StartAction(ENetTargets.All, CPlayerPawn.ActionId_Idle, startParams);

		float waitTime = AIParams.WaitTime;
		float nowTime = 0f;

		// The loop ends when another action replaces idle, or, when not endless, once the
		// accumulated frame time is strictly above WaitTime. Example: with a WaitTime of 1.5 the
		// loop leaves on the first frame after 1.5 s has been summed.
		while (PlayerPawn.CurrentActionId == CPlayerPawn.ActionId_Idle)
		{
			// 엔들리스가 아닌경우이며, waitTime 보다 nowTime 이 높을 경우
			if (isEndless == false && nowTime > waitTime)
			{				
				break;
			}

			nowTime += Time.deltaTime;

			yield return null;
		}

		// Waits for the enemy search to finish before ranking targets, so that SetEnemyColor and
		// the decision chain after it run only after the search.
		yield return StartCoroutine(PlayerPawn.SearchEnemy(PlayerPawn.trans.forward));
		SetEnemyColor();
	}

	/// <summary>
	/// Rebuilds CurrentTarget from the enemy team's attack field pawns. A higher TargetColor value
	/// always wins. On equal colour, a specialty target wins, then head aim, and then the shorter
	/// distance. Head aim is always false here, so in practice it comes down to specialty and then
	/// distance. Example: two Green, non-specialty enemies at 10 and 6 gives the one at 6; if the
	/// one at 10 is a specialty target, it stays.
	/// </summary>
	private void SetEnemyColor()
    {
		CurrentTarget = null;
		TargetedCount = 0;

		List<APawn> targets = GameInfoBase.GetAttackFieldObjectPawns(EnemyTeamID);

		for (int i = 0; i < targets.Count; i++)
        {
			TargetColor color = PlayerPawn.GetEnemyColor(targets[i]);

			if (CurrentTarget == null || (int)CurrentTarget.color < (int)color)
			{
				bool isSpecialty = PlayerPawn.IsSpecialtyTarget(targets[i]);
				float distance = PlayerPawn.GetDistancePawn(targets[i]);
				bool canAimHead = false;
				CurrentTarget = new TargetPawn(targets[i], color, isSpecialty, distance, canAimHead);
			}
			else if (CurrentTarget.color == color)
			{
				bool tmpIsSpecialty = PlayerPawn.IsSpecialtyTarget(targets[i]);
				float tmpDistance = PlayerPawn.GetDistancePawn(targets[i]);
				bool tmpCanAimHead = false;
				bool isChange = false;

				if (CurrentTarget.isSpecialty == tmpIsSpecialty)
                {
					if (CurrentTarget.canAimHead == tmpCanAimHead)
                    {
						isChange = CurrentTarget.distance > tmpDistance;
					}
					else
                    {
						isChange = tmpCanAimHead;
					}
                }
				else
                {
					isChange = tmpIsSpecialty;
                }

				if (isChange == true)
                {
					CurrentTarget = new TargetPawn(targets[i], color, tmpIsSpecialty, tmpDistance, tmpCanAimHead);
				}
            }

			// Counts Yellow enemies that are targeting this bot, but only while the current pick
			// is already Yellow at that point in the scan. ThinkYellow reads the count.
			if (CurrentTarget.color == TargetColor.Yellow && color == TargetColor.Yellow)
            {
				IAttackFieldObject attackField = targets[i] as IAttackFieldObject;
				if (attackField != null && attackField.IsNowTarget(PlayerPawn) == true)
                {
					TargetedCount += 1;
                }
            }
		}

		// Seeing any non-white target clears the sub-areas that ClosetMoveCoroutine has already
		// visited, so a later white search can revisit them.
		if (CurrentTarget != null && CurrentTarget.color != TargetColor.White)
        {
			whiteSubAreaList = new List<MapSubArea>();
        }

		CheckSupplayThink();
	}

	private void CheckSupplayThink()
    {
		// The supply checks apply only right after a supply action. The bot keeps supplying the
		// current slot if that weapon is fully empty, or if there is no target or the target's
		// colour is at most Pink while either ammo count is below its maximum.
		if (PlayerPawn.LastActionId == CPlayerPawn.ActionId_Supply)
        {
			IUseAmmoWeapon ammoWeapon = PlayerPawn.CurrentWeapon as IUseAmmoWeapon;

			if (CheckWeaponEmptyAmmo(PlayerPawn.CurrentWeapon) == true || ((CurrentTarget == null || (int)CurrentTarget.color <= (int)TargetColor.Pink)
				&& (ammoWeapon.MagazineAmmoCount < ammoWeapon.MaxMagazineAmmoCount || ammoWeapon.SpareAmmoCount < ammoWeapon.MaxSpareAmmoCount)))
            {
				ChangeSupplyState(PlayerPawn.CurrentWeaponSlot);
				return;
			}
			else if (CurrentTarget == null || CurrentTarget.color == TargetColor.White)
            {
				CPlayerPawn.EWeaponSlot needSlot = CPlayerPawn.EWeaponSlot.Slot0;
				bool needSupply = false;

				PlayerPawn.ForEachWeapon((pair) =>
				{
					if (CheckNeedSupplyWeapon(pair.Value) == true)
                    {
						needSlot = pair.Key;
						needSupply = true;
						return false;
					}

					return true;
				});

				// 폐급을 때리진 않는 상황이면, 무기를 변경해서라도 꼭채워두는 로직
				if (needSupply == true)
                {
					ChangeSupplyState(needSlot);
					return;
				}
            }
		}

		// Every path that does not start a supply state goes on to the class and combat decisions.
		CheckSpecialThink();
	}

	private void CheckSpecialThink()
    {
		// 클래스 액션처리
		if (DoClassActionThink() == true)
            return;

		IUseAmmoWeapon ammoWeapon = PlayerPawn.CurrentWeapon as IUseAmmoWeapon;

		// With an empty magazine the order is: reload from spare ammo, else switch to another
		// weapon that has ammo, else go looking for supplies.
		if (ammoWeapon.MagazineAmmoCount <= 0)
		{
			// 무기 재장전하러~
			if (0 < ammoWeapon.SpareAmmoCount)
			{
                StartStateCoroutine(State_Reload());
            }
			else
			{
				CPlayerPawn.EWeaponSlot nextSlot = GetNextUseWeaponSlot();
				if (nextSlot != PlayerPawn.CurrentWeaponSlot)
				{
                    StartStateCoroutine(State_ChangeWeapon(nextSlot));
                }
				else
				{
					// 남은 무기도 없으면 주변에 보급상자 찾으러~
					ChangeSupplyState(PlayerPawn.CurrentWeaponSlot);
				}
			}
		}
        else
        {
			// MoveDebug forces the white behaviour even when there is a target.
			if (MoveDebug == true)
            {
				ThinkWhite();
				return;
            }

			if (null == CurrentTarget)
			{
				ThinkWhite();
			}
			else
			{
				// Colour picks the behaviour. Pink and Green lead to direct fire, Yellow to
				// ThinkYellow, Blue to ThinkOrange, and Orange and Red to ThinkRed.
				switch (CurrentTarget.color)
				{
					case TargetColor.White:
						ThinkWhite();
						break;
					case TargetColor.Pink:
					case TargetColor.Green:
						ThinkGreen();
						break;
					case TargetColor.Yellow:
						ThinkYellow();
						break;
					case TargetColor.Blue:
						ThinkOrange();
						break;
					case TargetColor.Orange:
					case TargetColor.Red:
						ThinkRed();
						break;
					default:
						ThinkWhite();
						break;
				}
			}
        }
	}

	private bool DoClassActionThink()
    {
		// 쿨타임이안됨
		if (0 < m_ClassActionIntervalRemain)
			return false;

		if (ChecUseSkill() == false)
			return false;

		EClass clsType = PlayerPawn.CharacterDef.Class;
		switch (clsType)
		{
			case EClass.Attacker:
			case EClass.Defender:
				// Attacker and Defender act only with a loaded weapon of the listed types; any
				// other weapon type returns false at once.
				IUseAmmoWeapon ammoWeapon = PlayerPawn.CurrentWeapon as IUseAmmoWeapon;
				if (ammoWeapon.MagazineAmmoCount > 0)
				{
					bool WpnTypeIsNS = false;
					switch (PlayerPawn.CurrentWeapon.WeaponDef.WeaponType)
					{
						case EWeaponType.AssaultRifle:
						case EWeaponType.Shotgun:
						case EWeaponType.Handgun:
						case EWeaponType.SubmachineGun:
							WpnTypeIsNS = true;
							break;
						default:
							return false;
					}

					// For the listed weapons the action fires when the target's colour value is
					// Yellow or higher.
					if ((WpnTypeIsNS == true && CurrentTarget != null
						&& (int)CurrentTarget.color >= (int)TargetColor.Yellow)
						|| (WpnTypeIsNS == false && (int)CurrentTarget.color >= (int)TargetColor.Blue))
					{
						DoClassAction();
						return false;
					}
				}

				break;

			case EClass.Engineer:
				// 수리팩 사용
				{
					APawn friend = null;

					// 내가 강화벽을 붙은상태 수리시도
					if (PlayerPawn.currentStayingCoverPoint == null
						|| PlayerPawn.currentStayingCoverPoint.cover == null)
					{
						return false;
					}

					CFieldObject cob = PlayerPawn.currentStayingCoverPoint.cover.gameObject.GetComponent<CFieldObject>();
					if (cob.Health <= cob.MaxHealth * 0.5f)
					{
						friend = cob;
					}

					if (friend == null)
					{
						// If the cover is healthy enough, the first friendly field object at half
						// health or below is taken. Friend is still null at that check, so the
						// loop stops on the first match rather than the nearest.
						APawn[] fobis = GetFriendFieldObjects();
						foreach (APawn fobi in fobis)
						{
							if (fobi.Health <= fobi.MaxHealth * 0.5f)
							{
								if (friend == null || PlayerPawn.GetDistancePawn(fobi) < PlayerPawn.GetDistancePawn(friend))
								{
									friend = fobi;
									break;
								}
							}
						}
					}

					if (friend != null)
					{
						// Inside ClassRange the repair runs now. Otherwise the bot moves to a
						// cover point within range of the friend, or idles if there is none.
						// Either way true is returned.
						if (PlayerPawn.GetDistancePawn(friend) < PlayerPawn.ClassRange)
						{
							DoClassAction();
						}
						else
						{
							CoverPoint coverPoint = GameInfoBase.MapArea.findCoverPointInRange(PlayerPawn, friend.transform, PlayerPawn.ClassRange);
							if (coverPoint != null)
							{
								ChangeState_PathMoveToTarget(coverPoint);
							}
							else
							{
								StartStateCoroutine(State_Idle(false));
							}
						}

						return true;
					}
				}
				break;

			case EClass.Medic:
				// 힐팩사용
				{
					CPlayerPawn friend = null;
					// A Medic picks the nearest alive teammate at half health or below, then acts
					// in range or moves toward them, as the Engineer does.
					List<CPlayerPawn> fps = GameInfoBase.GetPlayerPawns(PlayerPawn.TeamId);
					foreach (CPlayerPawn fp in fps)
					{
						if (fp.AliveState == EAliveState.Alive && fp.Health <= fp.MaxHealth * 0.5f)
						{
							if (friend == null || PlayerPawn.GetDistancePawn(fp) < PlayerPawn.GetDistancePawn(friend))
							{
								friend = fp;
							}
						}
					}

					if (friend != null)
					{
						if (PlayerPawn.GetDistancePawn(friend) < PlayerPawn.ClassRange)
						{
							DoClassAction();
						}
						else
						{
							CoverPoint coverPoint = GameInfoBase.MapArea.findCoverPointInRange(PlayerPawn, friend.transform, PlayerPawn.ClassRange);
							if (coverPoint != null)
							{
								ChangeState_PathMoveToTarget(coverPoint);
							}
							else
							{
								StartStateCoroutine(State_Idle(false));
							}
						}

						return true;
					}
				}
				break;
		}

		return false;
	}


	// 다음에 사용할 무기슬롯
	// 하나라도 재장전 가능한게 있으면 거기서 멈춤.
	private CPlayerPawn.EWeaponSlot GetNextUseWeaponSlot()
	{
		// Starts from the current slot. The lambda returns true to pass over weapons with no ammo
		// at all, and false after recording a weapon with ammo. Weapons that are not
		// IUseAmmoWeapon never count as empty. If the current slot comes back, CheckSpecialThink
		// treats that as no usable weapon.
		CPlayerPawn.EWeaponSlot eSlot = PlayerPawn.CurrentWeaponSlot;

		PlayerPawn.ForEachWeapon((pair) => 
		{
			if (CheckWeaponEmptyAmmo(pair.Value) == true)
            {
				return true;
            }

			eSlot = pair.Key;
			return false;
		});

		return eSlot;
	}

	private void ThinkWhite()
    {
		bool isMove = false;
		bool searching = false;

		// A target that has been discovered makes the bot move toward it instead of searching.
		if (CurrentTarget != null && CurrentTarget.pawn != null && CurrentTarget.pawn.IsDiscovery)
        {
			isMove = true;
        }
		else if (PlayerPawn.LastActionId != CPlayerPawn.ActionId_StandSearch)
		{
			List<APawn> players = GameInfoBase.GetAttackFieldObjectPawns(TeamId);
			searching = true;
			// Only the z parts count: each pawn's progress is the team direction scaled by its
			// ground z, so for a team facing negative z, ahead means a smaller z.
			Vector3 v = GameDef.TeamDirection(PlayerPawn.TeamId);
			Vector3 myDirAmt = v * PlayerPawn.GroundPosition.z;
			for (int i = 0; i < players.Count; i++)
			{
				CPlayerPawn p = players[i] as CPlayerPawn;
				if (p == null)
				{
					continue;
				}

				if (p.CurrentActionId == CPlayerPawn.ActionId_StandSearch)
				{
					searching = false;
					break;
				}

				Vector3 pDirAmt = v * p.GroundPosition.z;
				float dif = pDirAmt.z - myDirAmt.z;
				// Differences under 1 unit count as level. Example: with team direction (0,0,1),
				// my z 10 and an ally at 10.6, the difference is 0.6, which becomes 0, so the ally
				// wins only on visibility range. An ally at 12 is 2 ahead and stops the search.
				if (Mathf.Abs(dif) < 1)
				{
					dif = 0;
				}

				if (dif > 0)
				{
					//내 전진 방향에 아군이 있다.
					searching = false;
					break;
				}
				else if (dif == 0 && p.VisibilityRange > PlayerPawn.VisibilityRange)
				{
					//같은 선상에 있지만, 레이더가 더 크다.
					searching = false;
					break;
				}
			}
		}

		if (searching == true)
		{
			StartStateCoroutine(State_StandSerch());
		}
		else
        {
			// Without a discovered target the search runs along ForwardVec; with one, it runs
			// along the flat unit direction toward the target.
			Vector3 targetVec = ForwardVec;
			if (isMove == true)
			{
				targetVec = CurrentTarget.pawn.CenterPosition - Pawn.CenterPosition;
				targetVec.Normalize();
			}

			// The search runs as a plain coroutine; the state it leads to is started by
			// ChangeState_PathMoveToTarget.
			StartCoroutine(ClosetMoveCoroutine(targetVec));
		}
	}

	/// <summary>
	/// 가장가까운 카운터로 우선 이동.
	/// </summary>
	/// <returns></returns>
	private IEnumerator ClosetMoveCoroutine(Vector3 targetVec)
    {
		// Searches forward cover points in sub-areas not yet visited, one try per frame. A
		// positive roll starts at depth 2, otherwise at 1. Past depth 5 the direction is dropped
		// and depth restarts at 0. Past depth 50 the visited list is cleared and depth restarts
		// again.
		if (whiteSubAreaList == null)
        {
			whiteSubAreaList = new List<MapSubArea>();
		}

		int initDeep = (CheckPositive()) ? 2 : 1;
		int depth = initDeep;

		while (true)
		{
			if (depth > 5 && !targetVec.IsInvalid())
			{
				targetVec = CVectorExtension.InvalidVector3;
				depth = 0;
			}
			if (depth > 50)
			{
				whiteSubAreaList = new List<MapSubArea>();
				depth = 0;
			}
			CoverPoint coverPoint = GameInfoBase.MapArea.findClosestForwardPoint(PlayerPawn, targetVec, depth);
			MapSubArea subArea = GameInfoBase.MapArea.findClosetSubArea(coverPoint);

			if (coverPoint != null && subArea != null && !whiteSubAreaList.Contains(subArea))
			{
				// The sub-area is marked visited before the move is tried, so an area whose move
				// fails is also skipped by later tries.
				whiteSubAreaList.Add(subArea);

				if (ChangeState_PathMoveToTarget(coverPoint))
				{
					yield break;
				}
			}

			depth++;

			yield return null;
		}
	}

	private void ThinkGreen()
    {
		// Decides between head shot, body shot and warning shot from two ray checks. The blocker
		// found by the body check decides whether firing through it is allowed.
		isWarningShot = false;

		bool headShot_can = !PlayerPawn.IsTargetShielding(CurrentTarget.pawn, CPlayerPawn.RayCastCheckType.CanShotHead);
		APawn shieldingPawn;
		PlayerPawn.GetTargetShieldingPawn(CurrentTarget.pawn, CPlayerPawn.RayCastCheckType.CanShotBody, out shieldingPawn);
		bool bodyShot_can = (shieldingPawn == null);

		// When both head and body are clear, HeadShotRate decides. When only one is clear, that
		// one is used.
		if (headShot_can && bodyShot_can)
		{
            if (isHeadShotPreferential())
            {
                isHeadShot = true;
            }
            else
            {
				isHeadShot = false;
			}
        }
		else if (headShot_can)
		{
			isHeadShot = true;
		}
		else if (bodyShot_can)
		{
			isHeadShot = false;
		}
		else if (shieldingPawn.CanTakeDamage && PlayerPawn.CurrentWeapon.WeaponDef.AntiObjCat == EObjectCategory.Material)
		{
			isHeadShot = false;
		}
		else if (CurrentTarget.pawn is CPlayerPawn)
		{
			// When a player target is unreachable, the bot fires warning shots; checkFire in
			// State_AutoAim then lets only WarningShotRate percent of fire checks through.
			isWarningShot = true;
		}
		else
		{
			// 다른방법으로 처리하시오~
			ThinkWhite();
			return;
		}

		StartStateCoroutine(State_AutoAim());
	}

	private bool isHeadShotPreferential()
    {
		// HeadShotRate is a percentage. Example: 25 gives true when the roll is at most 0.25. Both
		// ends of the float range can be rolled.
		if (UnityEngine.Random.Range(0.0f, 1.0f) <= AIParams.HeadShotRate / 100f)
		{
			return true;
		}

		return false;
	}

	private void ThinkYellow()
    {
		// With more than one Yellow enemy targeting the bot and a negative roll, it crouches in
		// cover facing left.
		if (TargetedCount > 1 && !CheckPositive())
		{
			m_eCoverDir = CBattleFieldPawn.ECoverDir.Left;
			StartStateCoroutine(State_CoverIdle(m_eCoverDir));
		}
		else if (IsApproaching() == true && CheckPositive())
		{
			CoverPoint moveToCoverPoint = null;
			CPlayerPawn target = CurrentTarget.pawn as CPlayerPawn;
			if (target != null)
			{
				moveToCoverPoint = GameInfoBase.MapArea.findAttackAblePoint(PlayerPawn, target);
			}

			if (moveToCoverPoint != null)
			{
				ChangeState_PathMoveToTarget(moveToCoverPoint);
			}
			else
			{
				ThinkGreen();
			}
		}
		else
		{
			ThinkGreen();
		}
	}
	private void ThinkOrange()
    {
		CoverPoint moveToCoverPoint = null;

		// Climbing over the current cover comes first. Next is moving to a point that counters the
		// target, and direct fire is the fallback.
		if (ClimbOverStart())
        {
			return;
		}

		if (CurrentTarget.pawn != null)
		{
			moveToCoverPoint = GameInfoBase.MapArea.findCounterAblePoint(PlayerPawn, CurrentTarget.pawn);
		}		

		if (moveToCoverPoint != null)
		{
			ChangeState_PathMoveToTarget(moveToCoverPoint);
		}
		else
		{
			ThinkGreen();
		}
	}

	private void ThinkRed()
    {
		// Below EscapePriorityHPRate of max health, the bot first tries to climb over or
		// reposition to a counter point, and fires only when neither is possible. Example: a rate
		// of 0.3 with 100 max means under 30 health.
		if (PlayerPawn.Health < PlayerPawn.MaxHealth * AIParams.EscapePriorityHPRate)
		{
			if (ClimbOverStart())
			{
				return;
			}

			CoverPoint moveToCoverPoint = null;

			if (CurrentTarget.pawn != null)
			{
				moveToCoverPoint = GameInfoBase.MapArea.findCounterAblePoint(PlayerPawn, CurrentTarget.pawn);
			}
			
			if (moveToCoverPoint != null)
			{
				ChangeState_PathMoveToTarget(moveToCoverPoint);
			}
			else
			{
				isHeadShot = isHeadShotPreferential();
				isWarningShot = false;

				StartStateCoroutine(State_AutoAim());
			}
		}
		else
		{
			// 접근가능한 상황이며 이미 화면에서 상대를 볼수있는상황에서는 사격
			if (IsApproaching(true) == true && !PlayerPawn.IsSameCover(CurrentTarget.pawn))
			{
				isHeadShot = isHeadShotPreferential();
				isWarningShot = false;

				StartStateCoroutine(State_AutoAim());
			}
			else
			{
				if (ClimbOverStart())
				{
					return;
				}

				CoverPoint moveToCoverPoint = null;
				if (CurrentTarget.pawn != null)
				{
					moveToCoverPoint = GameInfoBase.MapArea.findCounterAblePoint(PlayerPawn, CurrentTarget.pawn);
				}
				
				if (moveToCoverPoint != null)
				{
					ChangeState_PathMoveToTarget(moveToCoverPoint);
				}
				else
				{
					isHeadShot = isHeadShotPreferential();
					isWarningShot = false;

					StartStateCoroutine(State_AutoAim());
				}
			}
		}
	}

	//기어 넘어가기.
	private bool ClimbOverStart()
    {
		// A climb-over needs the AI flag, a staying cover that is not a supply box, a linked point
		// on the far side that passes the counter-able ray check against the target, no more than
		// 2 units between the two points, and permission from the pawn to start the action.
		if (AIParams.CanClimbOver == true && PlayerPawn.currentStayingCoverPoint != null)
		{
			if (PlayerPawn.currentStayingCoverPoint.cover == null || PlayerPawn.currentStayingCoverPoint.cover.IsSupplyBox())
			{
				return false;
			}

			CoverPoint point = PlayerPawn.currentStayingCoverPoint.cover.getLinkedPoint(PlayerPawn.currentStayingCoverPoint);
			if (point != null && MapAreaFinder.RaycastHitNothingCheckType(CurrentTarget.pawn, point.gridPoint, MapAreaFinder.CheckType.CounterAblePoint, false) == true)
			{
				float dis = Vector3.Distance(point.gridPoint.getWorldPosition(), PlayerPawn.currentStayingCoverPoint.gridPoint.getWorldPosition());
				if (dis > 2)
				{
					return false;
				}

				if (PlayerPawn.CanDoAction(CPlayerPawn.ActionId_CoverClimbOver))
				{
					m_eCoverDir = CBattleFieldPawn.ECoverDir.Left;
					StartStateCoroutine(State_CoverClimbOver(m_eCoverDir));
					return true;
				}
			}
		}

		return false;
	}

	private bool IsApproaching(bool ignoreEnemyHP = false)
    {
		// Returns true only for the listed weapon types. After that, cloaking or ignoreEnemyHP is
		// enough on its own; otherwise the target's health must be at most KillPriorityHPRate of
		// its max. Example: a rate of 0.4 with 200 max means 80 or less.
		if (PlayerPawn.CharacterDef.CheckValid()
			&& PlayerPawn.CurrentWeapon.CheckValid()
			&& PlayerPawn.CurrentWeapon.WeaponDef.CheckValid()
			&& CurrentTarget.pawn.CheckValid())
		{
			switch (PlayerPawn.CurrentWeapon.WeaponDef.WeaponType)
			{
				case EWeaponType.AssaultRifle:
				case EWeaponType.Shotgun:
				case EWeaponType.Handgun:
				case EWeaponType.SubmachineGun:
					break;
				default:
					return false;
			}

			if (PlayerPawn.IsCloaking == true)
			{
				return true;
			}

			if (ignoreEnemyHP == true)
            {
				return true;
            }

			return (CurrentTarget.pawn.Health <= CurrentTarget.pawn.MaxHealth * AIParams.KillPriorityHPRate);
		}

		return false;
	}

	///////////////////////////////////////////////////////////////////////////////////
	//Stand Search
	protected IEnumerator State_StandSerch()
	{
		// Holds a stand search for StandSearchTime seconds or until the action changes, then waits
		// for an enemy search and idles. If the action fails to start, the wait is skipped but the
		// search still runs.
		CPPA_StandSearch.CStartParams startParams = new CPPA_StandSearch.CStartParams();
		startParams.vPos = PlayerPawn.transform.position;
		if (PlayerPawn.StartAction(ENetTargets.All, CPlayerPawn.ActionId_StandSearch, startParams) == true)
		{
			float waitTime = GameInfoBase.AIParamsBase.StandSearchTime;
			float nowTime = 0f;

			while (PlayerPawn.CurrentActionId == CPlayerPawn.ActionId_StandSearch)
			{
				if (nowTime > waitTime)
				{
					break;
				}

				nowTime += Time.deltaTime;

				yield return null;
			}
		}

		yield return StartCoroutine(PlayerPawn.SearchEnemy(PlayerPawn.trans.forward));
		StartStateCoroutine(State_Idle(false));
	}

	///////////////////////////////////////////////////////////////////////////////////
	//PathMoveTo
	protected bool ChangeState_PathMoveToTarget(CBattleFieldLocation i_MoveTo)
	{
		// Starts nothing and returns false on bad input. m_NextCoverPoint is stored so that
		// State_Stun can resume this move.
		CFieldGrid battleGrid = BattleFieldGrid;

		if (battleGrid == null || i_MoveTo == null || i_MoveTo.vPos.IsInvalid())
		{
			return false;
		}

		m_NextCoverPoint = i_MoveTo;
		StartStateCoroutine(State_PathMoveToTarget(i_MoveTo));

		return true;
	}

	protected bool ChangeState_PathMoveToTarget(CoverPoint coverPoint)
    {
		CFieldGrid battleGrid = BattleFieldGrid;
		// Unlike the location overload, a failure here starts a timed idle before returning false.
		if (battleGrid == null || coverPoint == null || coverPoint.gridPoint.IsInvalid)
		{
			StartStateCoroutine(State_Idle(false));
			return false;
		}
		// The destination is the cover point's grid cell, converted to a world position.
		CBattleFieldLocation i_MoveTo = new CBattleFieldLocation()
		{
			gridXZ = coverPoint.gridPoint,
			teamId = 0,
			vPos =  coverPoint.gridPoint.getWorldPosition()
		};
		// Cleared until arrival, when State_PathMoveToTarget sets it from the reached cover.
		m_CoveringFieldObj = null;

		m_NextCoverPoint = i_MoveTo;
		StartStateCoroutine(State_PathMoveToTarget(i_MoveTo, coverPoint));

		return true;
	}

	protected IEnumerator State_PathMoveToTarget(CBattleFieldLocation i_MoveTo, CoverPoint coverPoint = null)
	{
		bool bActionEnd = false;
		bool bMoveChange = false;

		CPPA_PathMoveTo.CStartParams startParams = new CPPA_PathMoveTo.CStartParams();
		{
			startParams.vStartPos = PlayerPawn.transform.position;
			startParams.qStartRot = PlayerPawn.transform.rotation;
			startParams.vEndPos = i_MoveTo.vPos;
			startParams.actionEndNotify = delegate ()
			{
				bActionEnd = true;
			};
			startParams.changeMoveNotify = delegate ()
			{
				bMoveChange = true;
			};

			startParams.agent = PlayerPawn.Agent;
		}

		// Seconds since the last enemy search started during this move.
		float searchInterval = 0f;

		if (PlayerPawn.StartAction(ENetTargets.All, CPlayerPawn.ActionId_PathMoveTo, startParams, true) == true)
		{
			while (bActionEnd == false)
			{
				yield return null;

				searchInterval += Time.deltaTime;
				// Every SearchEnemyInterval seconds a search is launched without waiting for it,
				// so the bot keeps moving.
				if (searchInterval > GameInfoBase.AIParamsBase.SearchEnemyInterval)
				{
					StartCoroutine(PlayerPawn.SearchEnemy(PlayerPawn.trans.forward));
					searchInterval = 0;
				}

				// By C# precedence this reads bMoveChange OR (staying point set AND its pawn set
				// AND its pawn not this bot). The bot reroutes when the action reports a change,
				// or when the cover point it stands on belongs to another pawn.
				if (bMoveChange == true || PlayerPawn.currentStayingCoverPoint != null
					&& PlayerPawn.currentStayingCoverPoint.playerPawn != null
					&& !System.Object.ReferenceEquals(PlayerPawn, PlayerPawn.currentStayingCoverPoint.playerPawn))
                {
					CoverPoint closestPoint = CGameInfoBase.Current.MapArea.findClosetCoverPoint(PlayerPawn, coverPoint);

					if (ChangeState_PathMoveToTarget(closestPoint))
                    {
						yield break;
                    }
				}
			}
		}

		// Only moves that started from a cover point record the field object now covering the bot.
		if (coverPoint != null)
        {
			m_CoveringFieldObj = coverPoint.cover.gameObject.GetComponent<CFieldObject>();
			Debug.Log("Bot of team " + PlayerPawn.TeamId + " in cover at " + PlayerPawn.transform.position);
		}

		StartStateCoroutine(State_Idle(false));
	}

	///////////////////////////////////////////////////////////////////////////////////
	//Aim
	protected bool ChangeState_Aim()
	{
         // Starts auto-aim on the current CurrentTarget and always reports success.
         StartStateCoroutine(State_AutoAim());
         return true;
    }
	protected void UpdateAutoAim()
	{
        // Called each aim update; a cloaked player target sets m_AimCancel, which makes
        // State_AutoAim's loop stop.
        CPlayerPawn t = CurrentTarget.pawn as CPlayerPawn;

        if (t.IsValid() == true)
        {
            if (t.IsCloaking == true)
            {
                m_AimCancel = true;
            }
        }
    }

	public Vector3 handIdleForward()
    {
		// Faces along the team direction, or toward a non-white target's base position. The
		// direction is then tilted by the same muzzle blur rotation as the fire target. Without a
		// weapon the result is Vector3.zero.
		Vector3 ownerForward = GameDef.TeamDirection(PlayerPawn.TeamId);

		if (CurrentTarget != null && CurrentTarget.pawn.IsNull() == false
			&& CurrentTarget.color != TargetColor.White)
        {
			ownerForward = CurrentTarget.pawn.BasePosition - PlayerPawn.BasePosition;
		}

		if (PlayerPawn.CurrentWeapon == null)
        {
			return Vector3.zero;
        }

		float MuzzleBlurGrade = PlayerPawn.CurrentWeapon.CurrentMuzzleBlur * GameDef.PixelToMuzzleUnit;

		Quaternion WeaponBlurAngleDirection = Quaternion.AngleAxis(-MuzzleBlurGrade, trans.right);

		// 방향이 맞는지 안맞는지는 모름
		Vector3 ret = WeaponBlurAngleDirection * ownerForward.normalized;

		return ret;
	}

	public Vector3 handAImForward()
	{
		Vector3 ownerForward;
		
		if (CurrentTarget.pawn.IsNull() == false)
		{
			AGun gun = PlayerPawn.CurrentWeapon as AGun;

			Vector3 ownerPos = PlayerPawn.transform.position;
			// The aim origin is the bot's position raised to the muzzle height, or to its aim
			// centre height when the weapon is not a gun.
			ownerPos.y = ((gun != null) ? gun.MuzzlePosition.y : PlayerPawn.AimCenterPosition.y);

			ownerForward = ((isHeadShot == false) ? CurrentTarget.pawn.AimCenterPosition : CurrentTarget.pawn.AimHeadShotPosition) - ownerPos;
			// A zero offset cannot be normalised, so the pawn's own forward is used instead.
			if (ownerForward == Vector3.zero)
            {
				ownerForward = PlayerPawn.transform.forward;
            }
			else
            {
				ownerForward.Normalize();
			}
		}
		else
        {
			ownerForward = PlayerPawn.transform.forward;
		}

		float MuzzleBlurGrade = PlayerPawn.CurrentWeapon.CurrentMuzzleBlur * GameDef.PixelToMuzzleUnit;
		
		Quaternion WeaponBlurAngleDirection = Quaternion.AngleAxis(-MuzzleBlurGrade, trans.right);
		Vector3 ret = WeaponBlurAngleDirection * ownerForward;

		return ret;
	}

	protected virtual IEnumerator State_AutoAim()
	{
		// Runs one burst of auto-aim. The start params wire callbacks that read CurrentTarget,
		// isHeadShot and isWarningShot on every call, so changes to those fields affect the
		// running aim.
		bool bCoverReload = false;
		IUseAmmoWeapon ammoWeapon = PlayerPawn.CurrentWeapon as IUseAmmoWeapon;

		m_AimCancel = false;

		CPPA_AutoAim.CStartParams startParams = new CPPA_AutoAim.CStartParams();
		{
			startParams.vPos = PlayerPawn.transform.position;
			startParams.targetObj = CurrentTarget.pawn;

            startParams.onAimTransitionBegin = null;
			startParams.onAimTransitionEnd = null;

			startParams.getPawnForwardVec = handAImForward;

			startParams.getAimTargetPos = delegate ()
			{
				if (CurrentTarget.pawn.IsNull() == true)
				{
					return CVectorExtension.InvalidVector3;
				}

				return (isHeadShot == false) ? CurrentTarget.pawn.AimCenterPosition : CurrentTarget.pawn.AimHeadShotPosition;
			};

			startParams.getAimTarget = delegate ()
			{
				ITeamObject obj = CurrentTarget.pawn;
				if (AGameInfo.Current != null && obj.IsNull() == false && AGameInfo.Current.IsSameTeam(PlayerPawn.TeamId, obj.TeamId) == false)
				{
					return CurrentTarget.pawn;
				}

				return null;
			};

			startParams.updateAim = delegate ()
			{
				UpdateAutoAim();
			};
			startParams.onFireStart = null;
			startParams.onFireEnd = null;

			startParams.checkFire = (bool i_bPressed) =>
			{
				if (CurrentTarget.pawn.IsNull() == false)
				{
					if (CurrentTarget.pawn.AliveState == EAliveState.Alive)
					{
						// A normal shot always passes. A warning shot passes only when the roll is
						// at most WarningShotRate percent.
						if (isWarningShot == false || UnityEngine.Random.Range(0.0f, 1.0f) <= GameInfoBase.AIParamsBase.WarningShotRate / 100f)
						{
							return true;
						}
					}
				}

				return false;
			};

			startParams.checkReload = () =>
			{
				// An empty but reloadable magazine cancels the aim, so the loop below ends and the
				// bot goes back through idle.
				if ((ammoWeapon != null) && (ammoWeapon.MagazineAmmoCount <= 0) && ammoWeapon.CanReloadAmmo())
				{
					m_AimCancel = true;
					return true;
				}

				return false;
			};

			startParams.onRequestCoverReload = () =>
			{
				if (CheckCoverReload() == true)
				{
					bCoverReload = true;
					return true;
				}

				return false;
			};
		}

		// A burst fires a fraction of the magazine. Example: magazine 30 and rate 0.4 give
		// fireCount 12; a full magazine stops at 18 rounds left, and a magazine of 10 gives a
		// target of 0.
		float fireCount = ammoWeapon.MaxMagazineAmmoCount * GameInfoBase.AIParamsBase.GetFireCountRate(PlayerPawn.CurrentWeapon.WeaponDef.WeaponType);
		float targetCount = Mathf.Max(ammoWeapon.MagazineAmmoCount - fireCount, 0);

		if (PlayerPawn.StartAction(ENetTargets.All, CPlayerPawn.ActionId_AutoAim, startParams) == true)
		{
			while (PlayerPawn.CurrentActionId == CPlayerPawn.ActionId_AutoAim)
			{
				// The burst ends on reaching the target count, losing or killing the target, or a
				// cancel from the reload or cloak checks.
				if (targetCount >= ammoWeapon.MagazineAmmoCount ||
					CurrentTarget.pawn.IsNull() == true ||
					CurrentTarget.pawn.AliveState != EAliveState.Alive ||
					m_AimCancel == true)
				{
					break;
				}

				yield return null;
			}

			// If auto-aim is still running, a notice with a null target is sent to all peers so
			// the action stops before the idle state starts.
			if (PlayerPawn.CurrentActionId == CPlayerPawn.ActionId_AutoAim)
            {
				// 강제로 어토에임에게 cancelAim noti를 보내어 먼저 정지시킴.
				CPPA_AutoAim.CNoticeParams autoAimNotice = new CPPA_AutoAim.CNoticeParams()
				{
					targetObj = null
				};

				PlayerPawn.NotifyAction(ENetTargets.All, CPlayerPawn.ActionId_AutoAim, autoAimNotice);
			}


		}

		StartStateCoroutine(State_Idle(false));
	}

	///////////////////////////////////////////////////////////////////////////////////
	//Reload
	
	protected virtual IEnumerator State_Reload()
	{
		// Whether to reload behind cover is a fresh roll on ReloadCoverRate. The StartAction
		// result is not checked; if the action never starts, the wait ends at once.
		CPPA_Reload.CStartParams startParams = new CPPA_Reload.CStartParams();
		{
			startParams.vPos = PlayerPawn.transform.position;
			startParams.bCoverReload = CheckCoverReload();
			startParams.bMissFire = true;			
		}

		PlayerPawn.StartAction(ENetTargets.All, CPlayerPawn.ActionId_Reload, startParams);

		while (PlayerPawn.CurrentActionId == CPlayerPawn.ActionId_Reload)
		{
			yield return null;
		}

		// 다시 Idle로 상태 변경
		StartStateCoroutine(State_Idle(false));
	}

	protected virtual IEnumerator State_ChangeWeapon(CPlayerPawn.EWeaponSlot i_eSlot)
    {
        // Switches to the given slot and idles once the change action is over.
        CPPA_ChangeWeapon.CStartParams startParams = new CPPA_ChangeWeapon.CStartParams();
        {
            startParams.vPos = PlayerPawn.transform.position;
            startParams.eSlot = i_eSlot;
        }

        PlayerPawn.StartAction(ENetTargets.All, CPlayerPawn.ActionId_ChangeWeapon, startParams);

        while (PlayerPawn.CurrentActionId == CPlayerPawn.ActionId_ChangeWeapon)
        {
            yield return null;
        }

        // 다시 Idle로 상태 변경
        StartStateCoroutine(State_Idle(false));
    }

	///////////////////////////////////////////////////////////////////////////////////
	//Supply
	protected void ChangeSupplyState(CPlayerPawn.EWeaponSlot i_eSlot)
    {
		// Supplies on the spot when the current cover is an active friendly box, otherwise walks
		// to a supply box cover point, and idles if there is none.
		if (CheckInSupplingArea() == true)
        {
			StartStateCoroutine(State_Supply(i_eSlot));
		}
		else
        {
			CoverPoint coverPoint = GameInfoBase.MapArea.findSupplyBoxUnitPoint(PlayerPawn);

			if (coverPoint != null)
			{
				ChangeState_PathMoveToTarget(coverPoint);
			}
			else
            {
				StartStateCoroutine(State_Idle(false));
			}
		}
	}

	protected virtual IEnumerator State_Supply(CPlayerPawn.EWeaponSlot i_NextSlot)
    {
		// The supply action reuses the weapon-change start params to name the slot.
		CPPA_ChangeWeapon.CStartParams startParams = new CPPA_ChangeWeapon.CStartParams();
		{
			startParams.vPos = PlayerPawn.transform.position;
			startParams.eSlot = i_NextSlot;
		}

		PlayerPawn.StartAction(ENetTargets.All, CPlayerPawn.ActionId_Supply, startParams);

		IUseAmmoWeapon ammoWeapon = PlayerPawn.CurrentWeapon as IUseAmmoWeapon;
		CPlayerPawn.EWeaponSlot nowSlot = PlayerPawn.CurrentWeaponSlot;
		// Each supply round refills a share of the maximum spare ammo, capped at the max. Example:
		// max 90 and rate 0.4 give 36, so a weapon with 20 spare stops at 56.
		float supplyCount = ammoWeapon.MaxSpareAmmoCount * GameInfoBase.AIParamsBase.GetFireCountRate(PlayerPawn.CurrentWeapon.WeaponDef.WeaponType);
		float targetCount = Mathf.Min(ammoWeapon.SpareAmmoCount + supplyCount, ammoWeapon.MaxSpareAmmoCount);

		while (PlayerPawn.CurrentActionId == CPlayerPawn.ActionId_Supply)
        {
			if (targetCount <= ammoWeapon.SpareAmmoCount || ammoWeapon.SpareAmmoCount >= ammoWeapon.MaxSpareAmmoCount)
			{
				break;
			}

			// If the slot changes during supply, the goal is recomputed for the new weapon.
			if (nowSlot != PlayerPawn.CurrentWeaponSlot)
			{
				ammoWeapon = PlayerPawn.CurrentWeapon as IUseAmmoWeapon;
				nowSlot = PlayerPawn.CurrentWeaponSlot;
				supplyCount = ammoWeapon.MaxSpareAmmoCount * GameInfoBase.AIParamsBase.GetFireCountRate(PlayerPawn.CurrentWeapon.WeaponDef.WeaponType);
				targetCount = Mathf.Min(ammoWeapon.SpareAmmoCount + supplyCount, ammoWeapon.MaxSpareAmmoCount);
			}

			yield return null;
		}

		// Idle waits until any reload animation, including transitions into or out of it, has
		// finished.
		while (PlayerPawn.PlayerAnimController.CheckAnimState_Reload(CPlayerAnimator.EAnimTransitionCheck.IncludeToFrom) == true)
		{
			yield return null;
		}

		StartStateCoroutine(State_Idle(false));
	}

	///////////////////////////////////////////////////////////////////////////////////
	//Cover Point
	public bool FindNeighborhoodCoverPoint(
		SIVectorXZ i_XZ,
		Vector3 i_vForward,
		Vector3 i_vFindDir,
		int i_CoverPointIndex,
		bool i_CoverPointIndexForce,
		int i_CoverPointTeamId,
		out CBattleFieldLocation o_Location)
	{
		// Finds a cover location near grid cell i_XZ in direction i_vFindDir, which is used as a
		// unit vector. Field objects more than 45° off that direction are skipped. With a non-zero
		// i_vForward, objects with a positive dot product against it are also skipped. The object
		// already nearest i_XZ is skipped too.
		CGameInfoBase gameInfo = GameInfoBase;
		CFieldGrid fieldGrid = BattleFieldGrid;
		if ((gameInfo == null) || (fieldGrid == null) || (fieldGrid.IsValidGridLocation(i_XZ) == false))
		{
			o_Location = null;
			return false;
		}

		Vector3 centerPos = Vector3.zero;
		fieldGrid.GetGridLocationCenter(i_XZ, CFieldGrid.ECoordSpace.World, out centerPos);

		SIVectorXZ myGridXZ;
		if (fieldGrid.PositionToGridLocation(PlayerPawn.transform.position, CFieldGrid.ECoordSpace.World, out myGridXZ) == false)
		{
			o_Location = null;
			return false;
		}

		// [ 0 ] 적당함.
		// [ 1 ] 가장 먼 위치
		float[] minDist = new float[2]
		{
			float.MaxValue,
			float.MaxValue,
		};
		CBattleFieldLocation[] detectedGridXZ = new CBattleFieldLocation[2];

		foreach (CFieldObject fo in gameInfo.FieldObjects)
		{
			Vector3 toCover = Vector3.Normalize(fo.GetCenterPosition(true) - centerPos);
			float angle = Mathf.Acos(Vector3.Dot(i_vFindDir, toCover)) * Mathf.Rad2Deg;
			if (45f <= angle)
			{
				continue;
			}

			if ((i_vForward != Vector3.zero) &&
				(0.0f < Vector3.Dot(i_vForward, toCover)))
			{
				continue;
			}

			if (fo.IsNearestLocation(i_XZ) == true)
			{
				continue;
			}

			// The parameter is overwritten, so each field object's team check starts from the
			// previous object's result.
			i_CoverPointTeamId = CBattleFieldPawn.CheckNextCoverPointTeamId(myGridXZ, i_CoverPointTeamId, fo);

			SIVectorXZ boundingGridXZ = SIVectorXZ.Invalid;
			// A negative index takes any empty cover location. A forced index takes that exact
			// location unless it is roped off, and otherwise the index is a preference for the
			// search.
			if (i_CoverPointIndex < 0)
			{
				boundingGridXZ = gameInfo.FindEmptyCoverLocation(fo, i_CoverPointTeamId, -1);
			}
			else if (i_CoverPointIndexForce == true)
			{
				// 강제로 인덱스 위치로 해주는 부분.
				boundingGridXZ = fo.GetIndexedCoverLocation(i_CoverPointIndex, i_CoverPointTeamId);
				if (gameInfo.IsRopedOffLocation(boundingGridXZ) == true)
				{
					// 강제로 막혀있으면.......?
					boundingGridXZ = SIVectorXZ.Invalid;
				}
			}
			else
			{
				boundingGridXZ = gameInfo.FindEmptyCoverLocation(fo, i_CoverPointTeamId, i_CoverPointIndex);
			}

			if (boundingGridXZ.IsInvalid == true)
			{
				continue;
			}

			Vector3 boundingCenterPos;
			gameInfo.FieldGrid.GetGridLocationCenter(boundingGridXZ, CFieldGrid.ECoordSpace.World, out boundingCenterPos);

			float dist = (boundingCenterPos - centerPos).sqrMagnitude;
			// Slot 0 keeps the closest location. A candidate that does not beat slot 0 goes to
			// slot 1 if it beats that one. A new closest replaces slot 0 without moving the old
			// value down. Example: squared distances 9, 4, 6 leave slot 0 at 4 and slot 1 at 6.
			for (int i = 0; i < 2; i++)
			{
				if (minDist[i] > dist)
				{
					minDist[i] = dist;

					CBattleFieldLocation LocationSet = new CBattleFieldLocation();
					{
						LocationSet.vPos = boundingCenterPos;
						LocationSet.gridXZ = boundingGridXZ;
						LocationSet.teamId = i_CoverPointTeamId;
					}

					detectedGridXZ[i] = LocationSet;
					break;
				}
			}
		}

		if (detectedGridXZ[0] == null && detectedGridXZ[1] == null)
		{
			o_Location = null;
			return false;
		}

		if (detectedGridXZ[1] == null)
		{
			o_Location = detectedGridXZ[0];
			return true;
		}

		// A positive roll takes the closest location. Otherwise the integer Random.Range(1, 2)
		// excludes its max and so always yields 1.
		if (CheckPositive() == true)
		{
			o_Location = detectedGridXZ[0];
		}
		else
		{
			o_Location = detectedGridXZ[UnityEngine.Random.Range(1, 2)];
		}

		return true;
	}

	private bool CheckPositive()
    {
		// One roll per call against m_Positiveness, so 0.7 gives true about 70% of the time. Each
		// call rolls again.
		if (UnityEngine.Random.Range(0.0f, 1.0f) <= m_Positiveness)
		{
			return true;
		}

		return false;
	}


	protected bool CheckNegative()
    {
		// A fresh roll, not the opposite of an earlier CheckPositive result.
		return !CheckPositive();
	}

	protected bool CheckCoverReload()
    {
		// ReloadCoverRate is used directly as a 0 to 1 chance, unlike HeadShotRate, which is
		// divided by 100.
		if (UnityEngine.Random.Range(0.0f, 1.0f) <= AIParams.ReloadCoverRate)
		{
			return true;
		}

		return false;
	}

	protected bool ChecUseSkill()
    {
		// A dead pawn never uses a skill; otherwise the chance is the AI parameter for its class.
		if (PlayerPawn.AliveState == EAliveState.Alive
			&& UnityEngine.Random.Range(0.0f, 1.0f) <= AIParams.SkillUseRate(PlayerPawn.CharacterDef.Class))
		{
			return true;
		}

		return false;
	}

	// PC와 같은 코드임. 수정할시 같이해줘야함.
	protected CBattleFieldLocation FindNearestCoverLocationToTarget(
		int i_CoverPointIndex,
		bool i_CoverPointIndexForce,
		int i_CoverPointTeamId,
		ITakeDamageObject i_Target)
	{
		// Looks for cover in the flat direction from the bot toward the target, with no forward
		// filter. Null is returned if anything is missing or the bot is off the grid.
		CFieldGrid FieldGrid = BattleFieldGrid;
		if (FieldGrid.CheckNull() || PlayerPawn.CheckNull() || i_Target.CheckNull())
		{
			return null;
		}

		SIVectorXZ gridXZ;
		if (FieldGrid.PositionToGridLocation(PlayerPawn.transform.position, CFieldGrid.ECoordSpace.World, out gridXZ) == false)
		{
			return null;
		}

		Vector3 targetPosition = ((i_Target as CMonoBehaviour).transform.position);
		Vector3 curPosition = PlayerPawn.transform.position;
		targetPosition.y = 0;
		curPosition.y = 0;

		Vector3 findDirection;
		{
			Vector3 dir = targetPosition - curPosition;
			findDirection = dir.normalized;
		}

		CBattleFieldLocation NearestLocCell;
		if (FindNeighborhoodCoverPoint(gridXZ, Vector3.zero, findDirection, i_CoverPointIndex, i_CoverPointIndexForce, i_CoverPointTeamId, out NearestLocCell) == true)
		{
			return NearestLocCell;
		}

		return null;
	}
	

	// 자신에게 등록되어 있는 보급상자 중 접근 가능한 보급상자.
	public bool FindSuppliableCoverPoint(out CBattleFieldLocation o_Location)
	{
		// Finds a route toward the nearest active friendly supply box as a series of cover points.
		o_Location = null;

		CFieldGrid FieldGrid = BattleFieldGrid;
		if (FieldGrid.CheckNull() || PlayerPawn.CheckNull())
		{
			return false;
		}

		SIVectorXZ myGridXZ;
		if (FieldGrid.PositionToGridLocation(PlayerPawn.transform.position, CFieldGrid.ECoordSpace.World, out myGridXZ) == false)
		{
			return false;
		}

		CSupplyBoxUnit dest = null;
		float mindis = float.MaxValue;
		foreach (CSupplyBoxUnit i_SupplyBox in m_FriendSupplyBoxList)
		{
			if (i_SupplyBox.IsActive == false)
			{
				continue;
			}

			// Standing on an active box's cover already returns the stored move destination.
			if (i_SupplyBox.IsCoverLocation(myGridXZ) == true)
			{
				o_Location = NextCoverPoint;
				return true;
			}

			Vector3 b = i_SupplyBox.transform.position - PlayerPawn.transform.position;
			// Picks the active box with the smallest squared distance; a later box at exactly the
			// same distance replaces the earlier one.
			if (mindis < b.sqrMagnitude)
			{
				continue;
			}

			dest = i_SupplyBox;
			mindis = b.sqrMagnitude;
		}

		if (dest == null)
		{
			o_Location = null;
			return false;
		}

		Vector3 curpos = PlayerPawn.transform.position;
		Vector3 tarpos = dest.transform.position;

		// Hops up to 10 times from cover to cover toward the box, each hop searching from the last
		// location found. A failed hop sets o_Location to null and so returns false. Ten hops that
		// never reach the box still return true with the last hop.
		for (int i = 0; i < 10; ++i)
		{
			tarpos.y = 0;
			curpos.y = 0;
			Vector3 dir = tarpos - curpos;
			Vector3 findDirection = dir.normalized;

			if (FindNeighborhoodCoverPoint(myGridXZ, Vector3.zero, findDirection, -1, false, TeamId, out o_Location) == false)
			{
				break;
			}

			if (dest.IsCoverLocation(o_Location.gridXZ) == true)
			{
				return true;
			}

			myGridXZ = o_Location.gridXZ;
			curpos = o_Location.vPos;
		}

		return (o_Location != null);
	}

	/// <summary>
	/// 지정 목표물과 Cover 획득 지점 간에 장애물이 있는지 체크
	/// </summary>
	private bool IsInFiringArea(float i_MaxDistance, Vector3 i_MuzzlePos, ITakeDamageObject i_Target)
	{
		// Squared lengths are compared. Example: max 20 means 400, so a target 21 away (441) is
		// out of range. A target in range must also be unshielded.
		float maxDistance_MuzzleToTarget_2 = (i_MaxDistance * i_MaxDistance);
		{
			Vector3 targetPos = GetFireTargetPos(i_Target);
			Vector3 moveDir = targetPos - i_MuzzlePos;
			if (maxDistance_MuzzleToTarget_2 < moveDir.sqrMagnitude)
			{
				return false;
			}

			if (CheckAimTargetShielding(i_Target, i_MuzzlePos) == true)
			{
				return false;
			}

			return true;
		}
	}

	private Vector3 GetFireTargetPos(ITakeDamageObject i_Target)
	{
		// Logs two debug lines on every call. Player pawns are aimed at the chest; other targets
		// at their aim centre. A null target returns Vector3.zero.
		Debug.Log("============================================");
		Debug.Log("getting from here");
		
		if (i_Target.CheckNull())
		{
			return Vector3.zero;
		}

		CPlayerPawn cp = i_Target as CPlayerPawn;
		if (cp != null)
		{
			return cp.ChestPosition;
		}
		
		return i_Target.AimCenterPosition;
	}

	// 공격할 가능성이 있는 대상을 감시조건에 맞게 리턴
	protected void CollectCandidateAimTarget(
		List<ITakeDamageObject> io_List,
		Vector3 i_vDistCheckAnchor,
		float i_MaxDist,
		EObjectCategory i_eAntiObjCat)
	{
		CGameInfoBase gameInfo = GameInfoBase;
		CFieldGrid fieldGrid = BattleFieldGrid;
		if ((gameInfo == null) || (fieldGrid == null))
		{
			return;
		}

		// 우선 순위 (인간 -> 오브젝트)
		if (i_eAntiObjCat == EObjectCategory.Material)
		{
			// A Material weapon looks only for demolition targets or projectiles, mines aside. If
			// no valid enemy of that kind exists, it falls back to human targets.
			bool bFindDemolition = false;
			foreach (ISceneObject obj in gameInfo.SceneObjects)
			{
				ITeamObject r = obj as ITeamObject;
				if (r.IsNull() == true)
				{
					continue;
				}

				ITakeDamageObject tgt = r as ITakeDamageObject;
				if ((tgt is AProjectile) && (tgt is CMine) == false)
				{
					continue;
				}

				if (tgt.IsNull() == true)
				{
					continue;
				}

				if (tgt.AliveState != EAliveState.Alive)
				{
					continue;
				}

				if (gameInfo.IsSameTeam(r.TeamId, TeamId) == true)
				{
					continue;
				}

				if (r is CSpawnPointUnit)
				{
					continue;
				}

				if (SingleGameRuleExtraData.CheckDemolitionTargetFieldObject(r) == false
					&& !(r is AProjectile))
				{
					continue;
				}

				bFindDemolition = true;
				break;
			}

			// 폭파대상이 없으면 인간으로 전환
			if (bFindDemolition == false)
			{
				i_eAntiObjCat = EObjectCategory.Human;
			}
		}

		foreach (ISceneObject obj in gameInfo.SceneObjects)
		{
			ITeamObject r = obj as ITeamObject;
			if (r.IsNull() == true)
			{
				continue;
			}

			ITakeDamageObject tgt = r as ITakeDamageObject;
			// Projectiles are skipped unless they are mines. Dead, same-team and spawn point
			// objects are also skipped.
			if ((tgt is AProjectile) && (tgt is CMine) == false)
			{
				continue;
			}
			
			if (tgt.IsNull() == true)
			{
				continue;
			}

			if (tgt.AliveState != EAliveState.Alive)
			{
				continue;
			}

			if (gameInfo.IsSameTeam(r.TeamId, TeamId) == true)
			{
				continue;
			}

			if (r is CSpawnPointUnit)
			{
				continue;
			}

			switch (i_eAntiObjCat)
			{
				case EObjectCategory.Human:
					if ((r is CBattleFieldPawn) == false)
					{
						continue;
					}

					break;

				case EObjectCategory.Material:
					if ((SingleGameRuleExtraData.CheckDemolitionTargetFieldObject(r) == false) && !(r is AProjectile))
					{
						continue;
					}

					break;
			}

			Vector3 targetPos = tgt.AimCenterPosition;
			// A max distance of 0 or less turns off the range check. The compare uses the real
			// distance, not a squared one.
			if (0f < i_MaxDist)
			{
				Vector3 vMoveDir = (targetPos - i_vDistCheckAnchor);
				float distSq = vMoveDir.magnitude;
				if (i_MaxDist < distSq)
				{
					continue;
				}
			}

			if (CheckAimTargetShielding(tgt, i_vDistCheckAnchor))
			{
				continue;
			}

			// Results are appended to the caller's list, which is never cleared here.
			io_List.Add(tgt);
		}
	}

	protected APawn[] GetEnemyPlayerPawns()
	{
		List<CPlayerPawn> weaponTargets = new List<CPlayerPawn>();

		AGameInfo gameInfo = AGameInfo.Current;
		if (gameInfo != null)
		{
			foreach (ISceneObject obj in gameInfo.SceneObjects)
			{
				CPlayerPawn cp = obj as CPlayerPawn;
				if (cp == null)
				{
					continue;
				}

				if (gameInfo.IsSameTeam(TeamId, cp.TeamId) == true)
				{
					continue;
				}

				// Downed enemies are included as well as living ones.
				if (cp.AliveState != EAliveState.Alive && cp.AliveState != EAliveState.Downed)
				{
					continue;
				}

				weaponTargets.Add(cp);
			}
		}

		return weaponTargets.ToArray();
	}

	protected APawn[] GetFriendPlayerPawns()
	{
		List<CPlayerPawn> friends = new List<CPlayerPawn>();
		
		AGameInfo gameInfo = AGameInfo.Current;
		if (gameInfo != null)
		{
			foreach (ISceneObject obj in gameInfo.SceneObjects)
			{
				CPlayerPawn cp = obj as CPlayerPawn;
				if (cp == null)
				{
					continue;
				}

				if (gameInfo.IsSameTeam(TeamId, cp.TeamId) == false)
				{
					continue;
				}

				// Downed teammates are included as well as living ones.
				if (cp.AliveState != EAliveState.Alive && cp.AliveState != EAliveState.Downed)
				{
					continue;
				}

				friends.Add(cp);
			}
		}

		return friends.ToArray();
	}

	/// <summary>
	/// Returns every same-team field object whatever its alive state; Engineer choices check health
	/// on these.
	/// </summary>
	private APawn[] GetFriendFieldObjects()
    {
		List<CFieldObject> friends = new List<CFieldObject>();

		AGameInfo gameInfo = AGameInfo.Current;
		if (gameInfo != null)
		{
			foreach (ISceneObject obj in gameInfo.SceneObjects)
			{
				CFieldObject cp = obj as CFieldObject;
				if (cp == null)
				{
					continue;
				}

				if (gameInfo.IsSameTeam(TeamId, cp.TeamId) == false)
				{
					continue;
				}

				friends.Add(cp);
			}
		}

		return friends.ToArray();
	}

	protected bool IsInFiringArea(ITakeDamageObject i_Target)
	{
		if (i_Target.CheckNull())
		{
			return false;
		}

		// 무기의 사거리
		AWeapon currWeapon = PlayerPawn.CurrentWeapon;
		// Range comes from the weapon's current strength params. Without a weapon or valid params
		// the target is never in the firing area.
		IWeaponStrengthParams ws = (currWeapon != null) ? currWeapon.CurrentStrengthParams : null;
		if (ws.CheckValid() == true
			&& IsInFiringArea(ws.MaxRange, GetFiringCheckPosition(), i_Target) == true)
		{
			return true;
		}

		return false;
	}

	protected Vector3 GetFiringCheckPosition()
	{
		// From crouching cover the shot is checked from the aim centre; otherwise from the gun
		// muzzle, or from the weapon's transform for non-guns.
		if (PlayerPawn.PlayerAnimController.ActionState == CPlayerAnimator.EActionState.CrouchingCoverIdle)
		{
			return PlayerPawn.AimCenterPosition;
		}

		AWeapon currWeapon = PlayerPawn.CurrentWeapon;
		AGun currGun = currWeapon as AGun;

		if (currGun != null)
        {
			return currGun.MuzzlePosition;
        }
		else
        {
			return currWeapon.transform.position;
		}		
	}

	/// <summary>
	/// Passed as the cover update callback by State_CoverIdle and does nothing, so the cover state
	/// ends only on its timer or an action change.
	/// </summary>
	protected void UpdateCover()
	{
		
	}

	/// <summary>
	/// Decides whether a class action is worth starting, without starting it. Skill roll, cooldown
	/// and valid character data come first.
	/// </summary>
	protected virtual bool DecideDoClassAction()
	{
		bool bDo = false;

		if (ChecUseSkill() == false)
		{
			return bDo;
		}

		if (0 < m_ClassActionIntervalRemain)
		{
			return bDo;
		}

		if (PlayerPawn.CharacterDef.CheckValid() == false)
		{
			return bDo;
		}

		EClass eClassType = PlayerPawn.CharacterDef.Class;
		switch (eClassType)
		{
			case EClass.Attacker:
			case EClass.Defender:

				// 30프로 확률
				if (UnityEngine.Random.Range(0.0f, 1.0f) <= 0.3f)
				{
					bDo = true;
				}

				break;

			case EClass.Medic:

				{
					// A Medic says yes if any living or downed teammate is at half health or
					// below; an Engineer does the same for friendly field objects.
					APawn[] weaponTargets = GetFriendPlayerPawns();

					foreach (APawn target in weaponTargets)
					{
						if (target.Health <= target.MaxHealth * 0.5f)
						{
							bDo = true;
							break;
						}
					}
				}

				break;

			case EClass.Engineer:

				{
					APawn[] weaponTargets = GetFriendFieldObjects();

					foreach (APawn target in weaponTargets)
					{
						if (target.Health <= target.MaxHealth * 0.5f)
						{
							bDo = true;
							break;
						}
					}
				}

				break;
		}

		return bDo;
	}

	/// <summary>
	/// Picks the first rescuable teammate within 40 units that has a free cover location beside it
	/// with a valid world centre. A negative roll then skips that teammate.
	/// </summary>
	protected virtual bool DecideDoRescue(out CBattleFieldLocation o_RescuePoint, out CPlayerPawn o_RescueTarget)
	{
		o_RescuePoint = null;
		o_RescueTarget = null;

		CGameInfoBase gameInfo = CGameInfoBase.Current;
		if (gameInfo == null)
		{
			return false;
		}

		CFieldGrid FieldGrid = BattleFieldGrid;
		if (FieldGrid == null)
		{
			return false;
		}

		APawn[] weaponTargets = GetFriendPlayerPawns();

		foreach (APawn target in weaponTargets)
		{
			CPlayerPawn cp = target as CPlayerPawn;
			if (cp == null)
			{
				continue;
			}

			if (CPPA_Rescue.CanRescueTargetPawn(cp) == false)
			{
				continue;
			}

			float dif = Vector3.Distance(cp.transform.position, this.transform.position);
			if (dif > 40)
			{
				continue;
			}

			// 구조대상이 회피방향에 있고, 최소한 이 방향을 향해서는 달릴수있어야 구조명령.
			// 이 회피방향이 결정되는 구조대상과 나의 거리, 속력, 조준사격불가범위 등으로 만들어냄.
			// 또한 어느 한방향이라도 사격을 받고있지 않아야 한다.
			SIVectorXZ gridXZ = gameInfo.FindEmptyCoverLocation(cp, PlayerPawn);
			Vector3 pos = new Vector3();

			if (gridXZ.IsInvalid == true)
			{
				continue;
			}

			BattleFieldGrid.GetGridLocationCenter(gridXZ, CFieldGrid.ECoordSpace.World, out pos);
			if (pos.IsInvalid() == true)
			{
				continue;
			}

			if (CheckNegative() == true)
			{
				continue;
			}

			o_RescueTarget = cp;
			o_RescuePoint = new CBattleFieldLocation();
			o_RescuePoint.vPos = pos;
			o_RescuePoint.gridXZ = gridXZ;
			o_RescuePoint.teamId = -1;

			return true;
		}

		return false;
	}

	protected virtual IEnumerator State_CoverIdle(CBattleFieldPawn.ECoverDir i_eCoverDir)
	{
		// Without a staying cover point the bot just idles. Otherwise it crouches at that point in
		// the given direction for StandSearchTime seconds.
		if (PlayerPawn.currentStayingCoverPoint == null)
        {
			StartStateCoroutine(State_Idle(false));
			yield break;
		}

		CPPA_Cover.CStartParams startParams = new CPPA_Cover.CStartParams();
		{
			startParams.xz = PlayerPawn.currentStayingCoverPoint.gridPoint;
			startParams.vCoverVec = PlayerPawn.currentStayingCoverPoint.gridPoint.getWorldPosition();
			startParams.eCoverState = CBattleFieldPawn.ECoverState.CrouchingCover;
			startParams.eCoverDir = i_eCoverDir;

			startParams.updateCover = UpdateCover;
		}

		if (PlayerPawn.StartAction(ENetTargets.All, CPlayerPawn.ActionId_Cover, startParams) == true)
		{
			float waitTime = GameInfoBase.AIParamsBase.StandSearchTime;
			float nowTime = 0f;

			while (PlayerPawn.CurrentActionId == CPlayerPawn.ActionId_Cover)
			{
				if (nowTime > waitTime)
				{
					break;
				}

				nowTime += Time.deltaTime;

				yield return null;
			}
		}

		StartStateCoroutine(State_Idle(false));
	}

	private bool DoReload()
	{
		// Triggers a reload only when the weapon can reload, no reload animation is under way, and
		// the pawn is in aim idle or cover idle. The trigger is set for all peers.
		IUseAmmoWeapon ammoWeapon = PlayerPawn.CurrentWeapon as IUseAmmoWeapon;
		if (ammoWeapon == null || ammoWeapon.CanReloadAmmo() == false)
		{
			return false;
		}

		CPlayerAnimator playerAnimCtrl = PlayerPawn.PlayerAnimController;

		if (playerAnimCtrl.CheckAnimState_Reload(CPlayerAnimator.EAnimTransitionCheck.IncludeToFrom) == true)
		{
			return false;
		}

		if (playerAnimCtrl.CheckAnimState_AimIdle(CPlayerAnimator.EAnimTransitionCheck.Exclude) == false && 
			playerAnimCtrl.CheckAnimState_CoverIdle(CPlayerAnimator.EAnimTransitionCheck.Exclude) == false)
		{
			return false;
		}

		PlayerPawn.PlayerAnimController.AnimatorSetTrigger(ENetTargets.All, CPlayerAnimator.ParamId_Reload);
		
		return true;
	}

	protected bool DoChangeWeapon(CPlayerPawn.EWeaponSlot i_eSlot)
    {
		// False when the slot is empty, otherwise the pawn's own result.
		if (PlayerPawn.GetWeapon(i_eSlot) == null)
			return false;
		else
        {
			if (PlayerPawn.DoChangeWeapon(i_eSlot) == false)
            {
				return false;
			}
			else
            {
				return true;
			}
		}
	}

	protected void CancelSupplyPrimary()
	{
		m_SupplyPrimary = false;
	}

	/// <summary>
	/// 주어진 무기의 총알이 없는지 체크
	/// </summary>
	protected bool CheckWeaponEmptyAmmo(AWeapon weapon)
	{
		// A weapon counts as empty only when magazine plus spare is exactly 0. Weapons without
		// ammo, and null, never count.
		IUseAmmoWeapon ammoWeapon = weapon as IUseAmmoWeapon;

		if (ammoWeapon != null && (ammoWeapon.MagazineAmmoCount + ammoWeapon.SpareAmmoCount == 0))
		{
			return true;
		}

		return false;
	}

	private bool CheckNeedSupplyWeapon(AWeapon weapon)
	{
		// Hand grenades and weapons without ammo or a definition never need supply; the rest need
		// it while spare ammo is below max.
		IUseAmmoWeapon ammoWeapon = weapon as IUseAmmoWeapon;
		if (ammoWeapon == null || weapon.WeaponDef == null)
        {
			return false;
		}

		if (weapon.WeaponDef.WeaponType == EWeaponType.HandGrenade)
        {
			return false;
        }

		if (ammoWeapon.MaxSpareAmmoCount <= ammoWeapon.SpareAmmoCount)
        {
			return false;
        }

		return true;
	}

	private bool CompareWeaponObjectAttr(CSupplyBoxUnit i_SupplyBox, AWeapon i_Weapon)
	{
		// EObjectAttr.None means the box accepts any weapon's attribute.
		if (i_SupplyBox.ObjectAttr != EObjectAttr.None && i_SupplyBox.ObjectAttr != i_Weapon.WeaponDef.ObjAttr)
		{
			return false;
		}

		return true;
	}

	protected bool CheckInSupplingArea()
	{
		// True only when the current cover reports an active friendly box for this pawn.
		if (PlayerPawn.currentStayingCoverPoint != null && PlayerPawn.currentStayingCoverPoint.cover != null)
		{
			CoverArea coverArea = PlayerPawn.currentStayingCoverPoint.cover;
			return coverArea.isFriendActiveFriendBox(PlayerPawn);
		}

		return false;
	}

	protected virtual void LogAI(string i_Msg, bool i_bDrawScreen = false, float i_DrawTime = -1)
    {
    }

    private IEnumerator State_Stun()
    {
        // If the stun already ended before this ran, the bot goes back to its default advance.
        if (PlayerPawn.CurrentActionId != CPlayerPawn.ActionId_Stun)
        {
            ChangeState_DefaultMove();
            yield break;
        }

        while (PlayerPawn.CurrentActionId == CPlayerPawn.ActionId_Stun)
        {
            yield return null;
        }

        // 타격받고 있던 상태로 복귀.
        if (m_ReturnActionId == CPlayerPawn.ActionId_AutoAim)
        {
            ChangeState_Aim();
        }
        else if (m_ReturnActionId == CPlayerPawn.ActionId_Cover)
        {
            StartStateCoroutine(State_CoverIdle(m_eCoverDir));
        }
        else if (m_ReturnActionId == CPlayerPawn.ActionId_PathMoveTo)
        {
            StartStateCoroutine(State_PathMoveToTarget(m_NextCoverPoint));
        }
        else
        {
			ChangeState_DefaultMove();
        }
    }

    private void DoClassAction()
	{
		// Missing game info or character data just idles.
		CGameInfoBase gamebase = GameInfoBase;
		ICharacterDef characterDef = PlayerPawn.CharacterDef;

		if ((gamebase == null) || (characterDef == null))
		{
			StartStateCoroutine(State_Idle(false));
			return;
		}

		CPPA_PutAction.EPutItem eItem = CPPA_PutAction.EPutItem.None;

		EClass eClassType = characterDef.Class;
		switch (eClassType)
		{
			// Attacker cloaking and Defender shielding start straight away with ClassPower and are
			// followed by idle. Medic and Engineer place an item with ClassPower and ClassRange.
			case EClass.Attacker:
				PlayerPawn.StartCloaking(PlayerPawn.ClassPower);
				break;
			case EClass.Defender:
				PlayerPawn.StartShielding(PlayerPawn.ClassPower);
				break;
			case EClass.Medic:
				eItem = CPPA_PutAction.EPutItem.MedicKit;
				break;
			case EClass.Engineer:
				eItem = CPPA_PutAction.EPutItem.RepairSystem;
				break;
		}

		if (eItem != CPPA_PutAction.EPutItem.None)
		{
			StartStateCoroutine(State_PutAction(eItem, PlayerPawn.ClassPower, PlayerPawn.ClassRange));
		}
		else
        {
			StartStateCoroutine(State_Idle(false));
		}
	}

	private IEnumerator State_PutAction(CPPA_PutAction.EPutItem i_eItem, float power = -1, float range = -1)
	{
		// Places the item and idles once the put action is over, or at once if it fails to start.
		CPPA_PutAction.CStartParams startParams = new CPPA_PutAction.CStartParams();
		startParams.vPos = PlayerPawn.transform.position;
		startParams.qRot = PlayerPawn.transform.rotation;
		startParams.eItem = i_eItem;
		startParams.power = power;
		startParams.range = range;

		if (PlayerPawn.StartAction(ENetTargets.All, CPlayerPawn.ActionId_PutAction, startParams) == true)
		{
			while (PlayerPawn.CurrentActionId == CPlayerPawn.ActionId_PutAction)
			{
				yield return null;
			}
		}

		StartStateCoroutine(State_Idle(false));
	}


	private IEnumerator State_CoverClimbOver(CBattleFieldPawn.ECoverDir i_eNextCoverDir)
	{
		// The end cell and the next cover vector come from the state that the climb-over action
		// last checked.
		CPPA_CoverClimbOver climbOverAction = PlayerPawn.GetAction(CPlayerPawn.ActionId_CoverClimbOver) as CPPA_CoverClimbOver;

		// startParams 를 위한 데이터 수집
		CPPA_CoverClimbOver.CPawnState pawnState = climbOverAction.LastCheckedPawnState;

		Vector3 vStartPos = PlayerPawn.transform.position;
		Quaternion qStartRot = PlayerPawn.transform.rotation;
		CBattleFieldPawn.ECoverDir eStartDir = m_eCoverDir;

		CBattleFieldPawn.ECoverDir eEndDir = i_eNextCoverDir;
		Vector3 vEndPos;
		this.BattleFieldGrid.GetGridLocationCenter(pawnState.nextXZ, CFieldGrid.ECoordSpace.World, out vEndPos);
		Quaternion qEndRot;
		// Neutral faces the flat direction of travel. Right and Left turn the next cover vector by
		// +90° or -90° around up.
		if (i_eNextCoverDir == CBattleFieldPawn.ECoverDir.Neutral)
		{
			Vector3 vDir = (vEndPos - vStartPos);
			vDir.y = 0;
			vDir.Normalize();
			qEndRot = Quaternion.LookRotation(vDir);
		}
		else
		{
			float fAngle = ((i_eNextCoverDir == CBattleFieldPawn.ECoverDir.Right) ? 90 : (-90));
			Vector3 vEndDir = Quaternion.AngleAxis(fAngle, Vector3.up) * pawnState.vNextCoverVec;
			qEndRot = Quaternion.LookRotation(vEndDir);
		}


		CPPA_CoverClimbOver.CStartParams startParams = new CPPA_CoverClimbOver.CStartParams();
		startParams.vStartPos = vStartPos;
		startParams.qStartRot = qStartRot;
		startParams.eStartDir = eStartDir;
		startParams.vEndPos = vEndPos;
		startParams.qEndRot = qEndRot;
		startParams.eEndDir = eEndDir;

		// action 실행
		if (PlayerPawn.StartAction(ENetTargets.All, CPlayerPawn.ActionId_CoverClimbOver, startParams) == true)
		{
			while (PlayerPawn.CurrentActionId == CPlayerPawn.ActionId_CoverClimbOver)
			{
				yield return null;
			}
		}
		// The cover direction is updated even if the climb-over action never started.
		m_eCoverDir = eEndDir;

		this.StartStateCoroutine(State_Idle(false));
	}

	///////////////////////////////////////////////////////////////////////////////////
	//PathMoveTo
	protected bool ChangeState_MoveToRescue(CBattleFieldLocation i_MoveTo, CPlayerPawn i_Target)
	{
		// Same checks as the location overload of ChangeState_PathMoveToTarget, but it also
		// records the teammate being rescued.
		CFieldGrid battleGrid = BattleFieldGrid;

		if (battleGrid == null || i_MoveTo == null || i_MoveTo.vPos.IsInvalid())
		{
			return false;
		}

		m_NextCoverPoint = i_MoveTo;

		m_RescueTargetPawn = i_Target;

		StartStateCoroutine(State_PathMoveToTarget(i_MoveTo));

		return true;
	}

	private void OnDrawGizmos()
	{
		// Editor-only view of the current pick: a line between the two heads in the colour's gizmo
		// colour, where Orange draws magenta and Pink draws cyan, plus a small cube at targetPos.
		if (CurrentTarget != null && CurrentTarget.color != TargetColor.White)
        {
			switch (CurrentTarget.color)
			{
				case TargetColor.Green:
					Gizmos.color = Color.green;
					break;
				case TargetColor.Orange:
					Gizmos.color = Color.magenta;
					break;
				case TargetColor.Blue:
					Gizmos.color = Color.blue;
					break;
				case TargetColor.Yellow:
					Gizmos.color = Color.yellow;
					break;
				case TargetColor.Red:
					Gizmos.color = Color.red;
					break;
				case TargetColor.Pink:
					Gizmos.color = Color.cyan;
					break;
				default:
					Gizmos.color = Color.white;
					break;
			}

			if (CurrentTarget.pawn.IsNull() == false)
			{
				Gizmos.DrawLine(PlayerPawn.BaseStandHeadPosition, CurrentTarget.pawn.BaseCoverHeadPosition);
			}

			Gizmos.color = Color.blue;
			Gizmos.DrawCube(targetPos, Vector3.one* 0.1f);
		}
	}

	public enum MoveType
    {
		findClosestForwardPoint,
		findAttackAblePoint,
		findCounterAblePoint,
		findSupplyBoxUnitPoint,
		findCoverPointInRange,
		findObjectRepair,
    }

	public MoveType moveType = MoveType.findClosestForwardPoint;
	public APawn dummyTarget = null;
	public float dummyRangeDistance;
	/// <summary>
	/// When true, CheckSpecialThink always takes the white path while the magazine holds ammo.
	/// </summary>
	public bool MoveDebug = false;
	/// <summary>
	/// Sub-areas already tried by ClosetMoveCoroutine. SetEnemyColor clears it on any non-white
	/// target, and the search clears it past depth 50.
	/// </summary>
	public List<MapSubArea> whiteSubAreaList;

	/// <summary>
	/// Set to Left by ThinkYellow and ClimbOverStart and updated after a climb-over. State_Stun
	/// reuses it to re-enter cover.
	/// </summary>
	protected CBattleFieldPawn.ECoverDir m_eCoverDir;
	/// <summary>
	/// Last move destination, kept so State_Stun can resume the move and FindSuppliableCoverPoint
	/// can return it.
	/// </summary>
	protected CBattleFieldLocation m_NextCoverPoint;
	private CPlayerPawn m_RescueTargetPawn;
	private bool m_bReserveCoverReload;
	/// <summary>
	/// The action that was running when a stun began.
	/// </summary>
	public int m_ReturnActionId;
	/// <summary>
	/// Cooldown length from ClassCoolTime, never negative; the field below counts it down each
	/// frame.
	/// </summary>
	private float m_ClassActionInterval;
	private float m_ClassActionIntervalRemain;
	/// <summary>
	/// Chance from 0 to 1 used by CheckPositive and CheckNegative; replaced by the bot definition
	/// on possess.
	/// </summary>
	private float m_Positiveness = 0.5f;
	protected List<CSupplyBoxUnit> m_FriendSupplyBoxList;
	protected float m_CoverStartTime;
	protected float m_CoverWaitTime;
	protected bool m_SupplyPrimary;
	private bool m_AimCancel;
	/// <summary>
	/// Rebuilt after every idle by SetEnemyColor. Null means no enemy was found.
	/// </summary>
	public TargetPawn CurrentTarget { get; private set; }
	private Transform trans;
	public Vector3 targetPos = Vector3.zero;
	/// <summary>
	/// Chosen by the Think methods and read each frame by the aim callbacks and
	/// GetFireWeaponTargetPos.
	/// </summary>
	private bool isHeadShot;
	/// <summary>
	/// While true, checkFire lets only WarningShotRate percent of fire checks through.
	/// </summary>
	private bool isWarningShot;
	private int TargetedCount;
	/// <summary>
	/// Damage banked during auto-aim toward the next reticle growth; reset by State_Idle.
	/// </summary>
	private float TakeDamageStock;
	private const float HEAD_SHOT_DISTANCE = 3f;
	public bool IsTutorialMode = false;
	public IAIParams AIParams
    {
		get
        {
			return PlayerPawn.AIParams;
		}
    }
	protected CBattleFieldLocation NextCoverPoint
    {
        get
        {
            return m_NextCoverPoint;
        }
    }
}
