/*
 * xUnit tests that start a wave with Play.Wave and then call the game's combat methods directly,
 * checking the results through the game's singletons (Level_Manager, Player_Manager,
 * Player_ComboController). They cover zombie damage by body and head colliders, a helmet taking
 * the first headshot, the combo counter's bounds and labels, and fence damage. Host.Wait lets game
 * time pass so respawns and label timeouts can be checked.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CombatTests
{
	[Fact]
	public void HeadHitsTakeTheModifierAndKillsScoreTimesTheCombo()
	{
		Host host = Play.Wave(0);
		Enemy_Health zombie = Play.Zombie("Zombie");
		Assert.True(zombie.gameObject.activeSelf);
		Assert.Equal(100, zombie.CurHealth);
		// A body hit takes the damage as given: 30 damage takes the zombie from 100 to 70.
		zombie.SetHit(null, 30, zombie.bodyCollider[0], 10f);
		Assert.Equal(70, zombie.CurHealth);
		// A head hit is scaled: 10 damage takes 20 health, from 70 to 50.
		zombie.SetHit(null, 10, zombie.headCollider, 10f);
		Assert.Equal(50, zombie.CurHealth);

		Player_ComboController.Instance.AddCombo(2);
		// This headshot kills. The asserts that follow show the score at 300 and the combo raised
		// from its earlier value to 4.
		zombie.SetHit(null, 80, zombie.headCollider, 10f);
		Assert.False(zombie.gameObject.activeSelf);
		Assert.Equal(300, Level_Manager.Instance.Score);
		Assert.Equal(4, Player_ComboController.Instance.CurCombo);
		Assert.Equal(1, Player_Manager.Instance.Headshots);

		// After four seconds the same object is active again at full health, so a killed zombie is
		// reused.
		host.Wait(4);
		Assert.True(zombie.gameObject.activeSelf);
		Assert.Equal(100, zombie.CurHealth);
		Player_ComboController.Instance.AddCombo(1);
		// A body kill adds 20 to the score, and Headshots stays at 1.
		zombie.SetHit(null, 100, zombie.bodyCollider[0], 10f);
		Assert.False(zombie.gameObject.activeSelf);
		Assert.Equal(320, Level_Manager.Instance.Score);
		Assert.Equal(1, Player_Manager.Instance.Headshots);
		Assert.Equal(2, Player_Manager.Instance.EnemiesKilled);
	}

	[Fact]
	public void AHelmetTakesTheFirstHeadshot()
	{
		Play.Wave(1);
		Enemy_Health zombie = Play.Zombie("HelmetZombie");
		Enemy_HeadGear helmet = zombie.GetComponent<Enemy_HeadGear>();
		zombie.SetHit(null, 30, zombie.bodyCollider[0], 10f);
		Assert.Equal(70, zombie.CurHealth);
		Assert.True(helmet.modelHeadGear.activeSelf);
		// The helmet absorbs the whole headshot: health stays at 70, the worn model hides and the
		// separate headGearTransform object shows.
		zombie.SetHit(null, 80, zombie.headCollider, 10f);
		Assert.Equal(70, zombie.CurHealth);
		Assert.False(helmet.modelHeadGear.activeSelf);
		Assert.True(helmet.headGearTransform.gameObject.activeSelf);
		// With the helmet gone, the next headshot kills, and with no combo added the score is 100.
		zombie.SetHit(null, 80, zombie.headCollider, 10f);
		Assert.False(zombie.gameObject.activeSelf);
		Assert.Equal(100, Level_Manager.Instance.Score);
	}

	[Fact]
	public void ComboStaysWithinBoundsAndEveryFifthShowsTheNextLabel()
	{
		Host host = Play.Wave(0);
		Player_ComboController combo = Player_ComboController.Instance;
		Text label = combo.excellentLabel;
		string[] texts = { "excellent", "awesome", "unstoppable", "unstoppable" };
		for (int round = 0; round < texts.Length; round++)
		{
			// Each round climbs to one below the next multiple of five (4, 9, 14, 19) with the
			// label hidden. The fourth round shows "unstoppable" again, so labels past the third
			// repeat the last one.
			while (combo.CurCombo < 5 * round + 4)
			{
				combo.AddCombo(1);
				Assert.False(label.enabled);
			}
			combo.AddCombo(1);
			Assert.Equal(5 * (round + 1), combo.CurCombo);
			Assert.True(label.enabled);
			Assert.Equal(texts[round], label.text);
			host.Wait(2.2f);
			Assert.False(label.enabled);
			Assert.Equal(5 * (round + 1), combo.CurCombo);
		}
		// The combo is capped at 99, shown as "99", and has a floor of 1.
		combo.AddCombo(200);
		Assert.Equal(99, combo.CurCombo);
		Assert.Equal("99", combo.comboCounter.text);
		combo.AddCombo(-500);
		Assert.Equal(1, combo.CurCombo);
	}

	[Fact]
	public void FenceTakesDamageBreaksAtZeroAndStaysBroken()
	{
		Play.Wave(0);
		Level_Fence fence = Level_Manager.Instance.fences[0];
		Assert.Equal(fence.maxHealth, fence.CurHealth);
		fence.SetDamage(30);
		Assert.Equal(70, fence.CurHealth);
		Assert.NotEqual(fence.killClip, fence.fenceAnimator.clip);
		// Negative damage heals the fence, but only up to its maximum: 70 plus 50 gives 100.
		fence.SetDamage(-50);
		Assert.Equal(100, fence.CurHealth);
		fence.SetDamage(100);
		Assert.Equal(0, fence.CurHealth);
		Assert.Equal(fence.killClip, fence.fenceAnimator.clip);
		Assert.True(fence.fenceAnimator.isPlaying);
		Assert.True(fence.offMeshLinks[0].activated);
		// Once the fence is broken, both damage and healing are ignored, so health stays at 0.
		fence.SetDamage(20);
		fence.SetDamage(-50);
		Assert.Equal(0, fence.CurHealth);
		Assert.Equal(fence.killClip, fence.fenceAnimator.clip);
	}
}
