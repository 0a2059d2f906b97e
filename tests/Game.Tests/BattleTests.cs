/*
 * Checks two combat rules. A hit larger than a target's health puts a target that can be downed
 * into the Downed state. Reinforcement values applied to a cloned set of weapon parameters change
 * only the clone. The helpers build a bare projectile target with 100 health in Photon offline
 * mode and hit it with bullet damage.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class BattleTests : EngineTest
	{
		/// <summary>
		/// The smallest target that always accepts damage; m_CanDown sets what it reports for
		/// CanDowned.
		/// </summary>
		class Target : AProjectile
		{
			public bool m_CanDown;
			public override bool CanTakeDamage { get { return true; } }
			public override bool CanDowned { get { return m_CanDown; } }
		}

		static Target MakeTarget(bool canDown)
		{
			// Switched on before the target is built, so the steps after it run without a Photon
			// connection.
			PhotonNetwork.offlineMode = true;
			var t = new GameObject("target").AddComponent<Target>();
			t.m_CanDown = canDown;
			// Max health is 100, so the 150 hit in the first test goes 50 past it.
			t.SetMaxHealth(ENetTargets.Local, 100f, true);
			return t;
		}

		static void Hit(AProjectile t, float damage)
		{
			var info = new SDamageInfo { damage = damage, eDamageAttrs = EDamageAttr.Bullet };
			// The info is passed by ref, so TakeDamage may change it, and a fresh one is built for
			// each hit.
			t.TakeDamage(ref info);
		}

		[Fact]
		public void Damage_DownsATargetThatCanBeDowned()
		{
			var t = MakeTarget(true);
			Hit(t, 150f);
			Assert.Equal(EAliveState.Downed, t.AliveState);
		}

		[Fact]
		public void ReinforcedWeaponParams_ApplyToACopyOnly()
		{
			var p = new CWeaponStrengthParams { damageToHuman = 100, fireInterval = 0.5f, maxMagazineAmmoCount = 30 };
			// The reinforcement is applied to the clone only, so p keeps its values for the last
			// assert.
			var c = p.Clone();
			c.ApplyParams(new CWeaponReinforceValues { reinforceDamageToHuman = 10, reinforceMaxMagazineAmmoCount = 5 }, 0.2f);
			// Read through the interface, so the checks see the values after reinforcement rather
			// than the raw fields.
			IWeaponStrengthParams s = c;
			// Compared to 3 decimal places; 35 below matches 30 rounds plus the 5 reinforced ones.
			Assert.Equal(88f, s.DamageToHuman, 3);
			Assert.Equal(0.625f, s.FireInterval, 3);
			Assert.Equal(35, s.MaxMagazineAmmoCount);
			// The original still holds 100, which proves Clone gave a separate object.
			Assert.Equal(100f, p.damageToHuman, 3);
		}
	}
}
