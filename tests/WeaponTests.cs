/*
 * Fires the two rifles directly and inspects their pooled projectiles: the M40's cooldown and slot
 * order, and how many zombies on its path an M82 bullet passes through.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class WeaponTests
{
	[Fact]
	public void CooldownDropsExtraShotsAndThePoolHandsOutSlotsInTurn()
	{
		Host host = Play.Wave(0);
		Player_Weapon_M40 weapon = (Player_Weapon_M40)Player_Manager.Instance.activeWeapon;
		List<Object> slots = new List<Object>();
		weapon.Fire();
		// A second Fire at once, and another after 0.5 s, are dropped by the cooldown. After 1.1 s
		// in all, the rifle fires again.
		weapon.Fire();
		Assert.Equal(1, Player_Manager.Instance.ShotsFired);
		slots.Add(Flying());
		host.Wait(0.5f);
		weapon.Fire();
		Assert.Equal(1, Player_Manager.Instance.ShotsFired);
		host.Wait(0.6f);
		while (slots.Count < weapon.projectileCount + 2)
		{
			weapon.Fire();
			Assert.Equal(slots.Count + 1, Player_Manager.Instance.ShotsFired);
			slots.Add(Flying());
			host.Wait(1.2f);
		}
		Assert.Equal(3, weapon.projectileCount);
		// Five shots with three pooled bullets: the first three are distinct, and the fourth and
		// fifth reuse the first and second in turn.
		Assert.Equal(3, new HashSet<Object>(slots.GetRange(0, 3)).Count);
		Assert.Same(slots[0], slots[3]);
		Assert.Same(slots[1], slots[4]);
	}

	static Object Flying()
	{
		// Only active objects are found, so a single result means each earlier bullet is inactive
		// by then.
		Object[] flying = Object.FindObjectsOfType(typeof(Player_Projectile_M40));
		Assert.Single(flying);
		Assert.Equal("M40Bullet(Clone)", flying[0].name);
		return flying[0];
	}

	[Fact]
	public void AnM82ShotPassesThroughUpToMaxHitEnemies()
	{
		Host host = Play.Wave(3, 1);
		host.Wait(8);
		Enemy_Health big = Play.Zombie("BigZombie"), walker = Play.Zombie("Walker");
		Player_Manager.Instance.activeWeapon.Fire();
		Player_Projectile_M82 bullet = (Player_Projectile_M82)Object.FindObjectOfType(typeof(Player_Projectile_M82));
		int max = bullet.maxHitEnemies;
		Assert.True(max >= 2);

		// With one hit allowed, the bullet stops in the big zombie and is deactivated. With the
		// full count, it also kills the walker, and the big zombie's health drops to 200, then
		// 100, then it dies.
		bullet.maxHitEnemies = 1;
		Launch(bullet, Body(big), Body(walker));
		host.Wait(0.5f);
		Assert.Equal(200, big.CurHealth);
		Assert.Equal(100, walker.CurHealth);
		Assert.False(bullet.gameObject.activeSelf);

		bullet.maxHitEnemies = max;
		Launch(bullet, Body(big), Body(walker));
		host.Wait(0.5f);
		Assert.Equal(100, big.CurHealth);
		Assert.False(walker.gameObject.activeSelf);
		Assert.Equal(1, Player_Manager.Instance.EnemiesKilled);

		// Fired along the world's x axis, it flies on to the zombie.
		Launch(bullet, Body(big) - Vector3.right * 2, Body(big));
		host.Wait(0.5f);
		Assert.False(big.gameObject.activeSelf);
	}

	static Vector3 Body(Enemy_Health zombie) { return zombie.bodyCollider[0].bounds.center; }

	// The pooled bullet fired from just before one point towards another.
	static void Launch(Player_Projectile_M82 bullet, Vector3 from, Vector3 to)
	{
		Vector3 dir = (to - from).normalized;
		// Starts two units behind `from` along the path, so the bullet begins before the first
		// body it must hit.
		bullet.transform.position = from - dir * 2f;
		bullet.transform.rotation = Quaternion.LookRotation(dir);
		bullet.gameObject.SetActive(true);
		bullet.OnFire();
	}
}
