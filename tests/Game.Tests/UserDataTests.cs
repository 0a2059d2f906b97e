/*
 * Checks how the save manager merges server force-sync replies into the user data, using canned
 * replies served in order. Sync starts a sync coroutine on the save manager and pumps frames until
 * a callback chained after it fires, so each assertion sees the finished merge. A weapon sync must
 * replace the local list and survive a reload. An unreadable reply, or an empty item reply, must
 * leave local data as it was.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Pb;
using UnityEngine;
using Xunit;
using static Game.Tests.TestTree;

namespace Game.Tests
{
	public class UserDataTests : EngineTest
	{
		// each reply in turn; null stands for a reply with the right command number and an unreadable body
		static LocalGameServer Serve(params PBBase[] replies)
		{
			var server = new LocalGameServer();
			// A null reply still takes its place in the order, so the sync that consumes it gets
			// two bytes it cannot parse.
			foreach (var r in replies) { if (r == null) server.Reply(40001u, new byte[] { 1, 2 }); else server.Reply(r); }
			return server;
		}

		static void Sync(IEnumerator sync)
		{
			bool done = false;
			CSaveDataManager.Instance.StartCoroutine(Then(sync, () => done = true));
			// The chained callback has 400 frames to fire.
			RunUntil(() => done, 400);
		}

		static int WeaponCount(CUserData ud)
		{
			int n = 0;
			// Returning true for every weapon lets the walk visit them all.
			ud.ForEachWeaponData(w => { n++; return true; });
			return n;
		}

		static PBPlayerWeaponResp WeaponReply() => new PBPlayerWeaponResp
		{
			Weapons = new List<PBPlayerWeaponResp.Weapon> { new PBPlayerWeaponResp.Weapon {
				Id = 101, WeaponId = 170000001, Level = 3, Fatigue = 12, WeaponStatus = 0,
				WeaponType = PBPlayerWeaponResp.WeaponType.ASSAULT_RIFLE,
				WeaponReinforceParam = new PBPlayerWeaponResp.WeaponReinforceParam { DamageToHuman = 1.5f, MaxMagazineAmmoCount = 2 } } }
		};

		[Fact]
		public void WeaponForceSync_HoldsWhatTheReplyListsAndKeepsItThroughSaveAndLoad()
		{
			using (var server = Serve(WeaponReply()))
			{
				var sm = CSaveDataManager.Instance;
				// This local weapon is absent from the reply, so the count of 1 below proves the
				// sync replaced the list rather than adding to it.
				sm.UserData.SetWeaponData(new CUserWeaponData { weaponId = 170000002 });
				Sync(sm.SrvSyncC_UserWeaponForceSync());
				// Reloading shows the merged list outlives a reload and is not only the in-memory
				// copy.
				sm.LoadUserData();
				var ud = sm.UserData;
				IUserWeaponData got = ud.GetWeaponData(101);
				Assert.Equal(1, WeaponCount(ud));
				Assert.Equal(170000001, got.WeaponId);
				// The reply's Level 3 is expected to read back as 2.
				Assert.Equal(2, got.Level);
				Assert.Equal(12f, got.Fatigue);
				Assert.Equal(1.5f, got.ReinforceDamageToHuman);
				Assert.Equal(2, got.ReinforceMaxMagazineAmmoCount);
			}
		}

		[Fact]
		public void WeaponForceSync_AnUnreadableReplyKeepsTheLocalList()
		{
			using (var server = Serve((PBBase)null))
			{
				var sm = CSaveDataManager.Instance;
				long local = sm.UserData.SetWeaponData(new CUserWeaponData { weaponId = 170000002 });
				int before = WeaponCount(sm.UserData);
				Sync(sm.SrvSyncC_UserWeaponForceSync());
				Assert.Equal(before, WeaponCount(sm.UserData));
				Assert.Equal(170000002, sm.UserData.GetWeaponData(local).WeaponId);
			}
		}

		[Fact]
		public void SetWeaponData_RefusesTheDefaultWeapon()
		{
			var ud = new CUserData();
			ud.RemoveAllWeaponData();
			ud.SetWeaponData(new CUserWeaponData { weaponId = 170000000 });
			// The second call passes true with belongingId -2; neither call adds a weapon, yet
			// looking up -2 yields weapon 170000000.
			ud.SetWeaponData(new CUserWeaponData { belongingId = -2, weaponId = 170000001 }, true);
			Assert.Equal(0, WeaponCount(ud));
			Assert.Equal(170000000, ud.GetWeaponData(-2).WeaponId);
		}

		[Fact]
		public void ItemForceSync_SetsClothesFromTheReplyAndAnEmptyReplyLeavesThem()
		{
			var clothes = new PBPlayerItemResp { Items = new List<PBPlayerItemResp.Item> {
				new PBPlayerItemResp.Item { ItemType = (int)ERewardItemType.COSTUME, Id = 40, Num = 2 } } };
			using (var server = Serve(clothes, new PBPlayerItemResp()))
			{
				var sm = CSaveDataManager.Instance;
				var types = new List<int> { (int)ERewardItemType.COSTUME };
				Sync(sm.SrvSyncC_UserItem(ESrvSyncOp.ForceSync, types));
				Assert.Equal(2, sm.UserData.GetClothesData(40).Count);
				// The second queued reply has no items, and clothes 40 must keep the count of 2
				// from the first.
				Sync(sm.SrvSyncC_UserItem(ESrvSyncOp.ForceSync, types));
				Assert.Equal(2, sm.UserData.GetClothesData(40).Count);
			}
		}
	}
}
