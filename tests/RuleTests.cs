/*
 * Checks boundary cases of one level's rules, using the Player, Unit, Villagers and Host provided
 * by LevelTest. The cases cover division cost, range edges, target ties, losing, the next-scene
 * button and the SlimeAdded event.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches that the jobs rest on, each path once.
/// </summary>
public class RuleTests : LevelTest {

	[Fact]
	public void DivideNeedsThirtyBiomass() {
		PlayerController player = Player;
		// Just below the threshold of 30, so Divide returns null.
		player.biomass = 29.9f;
		Assert.Null(player.Divide(Vector2.zero));
		player.biomass = 30;
		Assert.NotNull(player.Divide(Vector2.zero));
		// Dividing at exactly 30 leaves 20, so a division costs 10 biomass; the comparison uses
		// three decimal places.
		Assert.Equal(20, player.biomass, 3);
	}

	[Fact]
	public void InRangeCountsAPointAtTheRangeAsOut() {
		// The distance from the origin to (3,4,0) is exactly 5, equal to the range, so the point
		// is out.
		Assert.False(EnemyBehavior.InRange(Vector3.zero, new Vector3(3, 4, 0), 5));
		Assert.True(EnemyBehavior.InRange(Vector3.zero, new Vector3(3, 3.9f, 0), 5));
	}

	[Fact]
	public void ClosestTargetIsASlimeOnlyWhenStrictlyCloserThanThePlayer() {
		VillagerBehavior villager = VillagerAt(0, 4);
		// At 8 the player still wins; moving the slime to 7.9 makes it the target.
		Unit.transform.position = new Vector3(0, 8, 0);
		Assert.Same(Player.gameObject, villager.FindClosestTarget());
		Unit.transform.position = new Vector3(0, 7.9f, 0);
		Assert.Same(Unit.gameObject, villager.FindClosestTarget());
	}

	[Fact]
	public void CandidateTargetsAreOnlyThoseWithinAggroRange() {
		VillagerBehavior villager = VillagerAt(22, 0);
		Assert.Equal(new[] { Unit.gameObject }, villager.GetCandidateTargets());
	}

	[Fact]
	public void AMissingPlayerLosesEvenWithNoEnemyLeft() {
		foreach (VillagerBehavior villager in Villagers) {
			villager.Damage(100);
		}
		// Killing the player last shows that losing outranks having no villagers left.
		Player.Damage(100);
		Host.Play("2");
		Assert.Equal("You lost...", TextOf("Title"));
	}

	[Fact]
	public void NextSceneButtonDoesNothingBeforeTheGameEnds() {
		Object.FindObjectsOfType<SlimeManager>()[0].gameOverPanel.NextSceneButton();
		Host.Play("1");
		Assert.Equal("Level", Scene);
	}

	[Fact]
	public void AddingASlimeAgainRaisesNoSecondSlimeAdded() {
		SlimeManager manager = Object.FindObjectsOfType<SlimeManager>()[0];
		int added = 0;
		manager.SlimeAdded += slime => added++;
		// Player is already held by the manager.
		manager.AddSlime(Player);
		Assert.Equal(0, added);
	}
}
