using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on the level that the example lays out, unless it loads the menu itself.
/// </summary>
public abstract class LevelTest {

	protected LevelTest() {
		Host.Register();
		Host.Load(1);
	}

	protected static PlayerController Player => Object.FindObjectsOfType<PlayerController>()[0];

	protected static SlimeUnitBehavior Unit => Object.FindObjectsOfType<SlimeUnitBehavior>()[0];

	protected static VillagerBehavior[] Villagers => Object.FindObjectsOfType<VillagerBehavior>();

	protected static string Scene => SceneManager.GetActiveScene().name;

	protected static string TextOf(string name) => Object.FindObjectsOfType<Text>().First(t => t.gameObject.name == name).text;

	/// <summary>
	/// Puts the first villager at x, y and the other far away.
	/// </summary>
	protected static VillagerBehavior VillagerAt(float x, float y) {
		Villagers[1].transform.position = new Vector3(-200, 0, 0);
		Villagers[0].transform.position = new Vector3(x, y, 0);
		return Villagers[0];
	}
}

/// <summary>
/// One test a job of ../shared/JOBS.md, played through the example's scenes.
/// </summary>
public class JobTests : LevelTest {

	[Fact]
	public void StartGameLoadsTheLevel() {
		Host.Load(0);
		Host.Play("click StartGame");
		Assert.Equal("Level", Scene);
	}

	[Fact]
	public void ToggleInstructionsShowsAndHidesThePanel() {
		Host.Load(0);
		GameObject panel = Object.FindObjectsOfType<MainMenuButtonScript>()[0].instructionsPanel;
		Host.Play("click ToggleInstructions");
		Assert.True(panel.activeSelf);
		Host.Play("click ToggleInstructions");
		Assert.False(panel.activeSelf);
	}

	[Fact]
	public void ExitGameQuits() {
		Host.Load(0);
		bool quit = false;
		Action onQuit = () => quit = true;
		Application.quitting += onQuit;
		Host.Play("click ExitGame");
		Application.quitting -= onQuit;
		Assert.True(quit);
	}

	[Fact]
	public void MatriarchMovesAndTurnsButHoldsStillAfterASlap() {
		PlayerController player = Player;
		Host.Play("30 D");
		float x = player.transform.position.x;
		Assert.Equal(30 * Time.deltaTime * player.MoveSpeedStat, x, 2);
		Assert.True(player.transform.up.x > 0.99f);
		Host.Play("20 D Mouse0 960,0");
		Assert.Equal(x, player.transform.position.x);
		Host.Play("20 D");
		Assert.True(player.transform.position.x > x);
	}

	[Fact]
	public void CameraFollowsZoomsWithBiomassAndLooksTowardTheMouse() {
		PlayerController player = Player;
		Camera cam = Camera.main;
		Host.Play("30 S");
		Assert.InRange(cam.transform.position.y - player.transform.position.y, 0, 1);
		Assert.Equal(SlimeController.calcPointSlopeTotal(50, 10, 300, 20, 30), cam.orthographicSize, 2);
		player.Heal(250);
		Host.Play("40 Space 1920,540");
		Assert.Equal(30, cam.orthographicSize, 2);
		Assert.Equal(player.transform.position.x + 12, cam.transform.position.x, 2);
	}

	[Fact]
	public void SlapHurtsAVillagerAndHealsTheSlapper() {
		PlayerController player = Player;
		VillagerBehavior villager = VillagerAt(0, 4);
		Host.Play("Mouse0 960,1080");
		// The slapper heals first, so the hit is its attack after eating.
		Assert.Equal(50 + SlimeController.CalculateAttack(50) / 3, player.biomass, 3);
		Assert.Equal(50 - player.AttackStat, villager.health, 3);
		float health = villager.health;
		VillagerAt(4, 4);
		Host.Play("F 1200,1080");
		Assert.Equal(50 + SlimeController.CalculateAttack(50) / 3, Unit.biomass, 3);
		Assert.Equal(health - Unit.AttackStat, villager.health, 3);
	}

	[Fact]
	public void GreenSlapMovesThirtyBiomassFromAUnit() {
		PlayerController player = Player;
		Host.Play("2 Mouse1 1920,540");
		Assert.Equal(80, player.biomass);
		Assert.Equal(20, Unit.biomass);
		Assert.Equal(Color.green, Object.FindObjectsOfType<SlimeSlapBehavior>()[0].GetComponent<SpriteRenderer>().color);
	}

	[Fact]
	public void DivideSplitsAThirdIntoANewUnitTowardTheAim() {
		PlayerController player = Player;
		Host.Play("2 Q 1920,540");
		Assert.Equal(50 * 2 / 3f, player.biomass, 3);
		SlimeUnitBehavior child = Object.FindObjectsOfType<SlimeUnitBehavior>().Single(s => s.gameObject.name == "Slime(Clone)" && s.transform.position.x < 3);
		Assert.Equal(50 / 3f, child.biomass, 3);
		Assert.Equal(player.SizeStat + child.SizeStat, child.transform.position.x, 3);
	}

	[Fact]
	public void UnitsFollowTheMouseWhileLeftShiftIsHeld() {
		Vector3 start = Unit.transform.position;
		Host.Play("30 960,1080");
		Assert.Equal(start, Unit.transform.position);
		Host.Play("30 LeftShift 960,1080");
		Assert.True(Unit.transform.position.y > start.y + 3);
		Assert.True(Unit.transform.position.x < start.x);
	}

	[Fact]
	public void BiomassSetsTheStatsHealCapsAndNoBiomassKills() {
		Assert.Equal(100, SlimeController.CalculateAttack(300), 3);
		Assert.Equal(1, SlimeController.CalculateAttackSpeed(10), 3);
		Assert.Equal(3, SlimeController.CalculateMoveSpeed(300), 3);
		Assert.Equal(1, SlimeController.CalculateSize(72), 3);
		PlayerController player = Player;
		player.Heal(1000);
		Assert.Equal(300, player.biomass);
		Assert.Equal(100, player.AttackStat, 3);
		SlimeUnitBehavior unit = Unit;
		int id = unit.gameObject.GetInstanceID();
		unit.Damage(60);
		Host.Play("1");
		Assert.Null(Object.FindObjectsOfType<SlimeManager>()[0].GetSlime(id));
		Assert.True(unit == null);
	}

	[Fact]
	public void VillagerChasesTurnsAndSlashesOncePerCooldown() {
		PlayerController player = Player;
		VillagerBehavior villager = VillagerAt(0, 8);
		Host.Play("60");
		Assert.Equal(40, player.biomass);
		Assert.True(villager.transform.position.y < 8);
		Assert.True(villager.transform.up.y < -0.99f);
		Host.Play("200");
		Assert.Equal(40, player.biomass);
		Host.Play("60");
		Assert.Equal(30, player.biomass);
	}

	[Fact]
	public void EnemyHealthSpillsIntoItsCorpseWhichIsEaten() {
		VillagerBehavior villager = Villagers[0];
		Animator animator = villager.GetComponent<Animator>();
		villager.Damage(20);
		Assert.Equal(30, villager.health);
		Assert.True(animator.GetBool("Damaged"));
		// Damage equal to the health kills, passing nothing on.
		villager.Damage(30);
		Assert.True(animator.GetBool("Dead"));
		Assert.False(villager.itemEnabled);
		Assert.Equal(50, villager.itemHealth);
		villager.Damage(10);
		Assert.Equal(40, villager.itemHealth);
		villager.Damage(40);
		Host.Play("1");
		Assert.True(villager == null);
	}

	[Fact]
	public void NoEnemyLeftWinsAndTheButtonGoesOn() {
		foreach (VillagerBehavior villager in Villagers) {
			villager.Damage(100);
		}
		Host.Play("2");
		Assert.Equal("You won!", TextOf("Title"));
		Host.Play("click NextSceneButton");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void LosingThePlayerLosesAndTheButtonGoesToTheMenu() {
		Player.Damage(100);
		Host.Play("2");
		Assert.Equal("You lost...", TextOf("Title"));
		Assert.Contains("Protip:", TextOf("Body"));
		Host.Play("click NextSceneButton");
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void HealthbarShowsThePlayersBiomassThenZero() {
		RectTransform front = GameObject.Find("HealthbarFront").GetComponent<RectTransform>();
		Assert.Equal("50", TextOf("HealthLabel"));
		Assert.Equal(-250, front.sizeDelta.x, 3);
		Player.Damage(100);
		Host.Play("2");
		Assert.Equal("0", TextOf("HealthLabel"));
		Assert.Equal(-300, front.sizeDelta.x, 3);
	}

	[Fact]
	public void BiomassNumbersFollowLiveSlimes() {
		Text[] Numbers() => Object.FindObjectsOfType<Text>().Where(t => t.gameObject.name == "Biomass(Clone)").ToArray();
		SlimeUnitBehavior unit = Unit;
		Host.Play("1");
		Assert.Equal(2, Numbers().Length);
		Assert.Contains(Numbers(), t => t.text == "50" && t.transform.position.Equals(Camera.main.WorldToScreenPoint(unit.transform.position)));
		Host.Play("2 Q");
		Assert.Equal(4, Numbers().Length);
		unit.Damage(100);
		Host.Play("1");
		Assert.Equal(3, Numbers().Length);
	}
}
