/*
 * xUnit tests that rebuild the level with Program.BuildLevel and step it through Application.Run,
 * feeding input through the Input lists and the stick fields. They check positions, health, HUD
 * text, the level saved in PlayerPrefs.txt, and ad requests counted in captured console output.
 * Parallel runs are turned off because the tests share static engine state: the scene, the clock,
 * the input lists, the invoke queue, the console writer and the prefs file.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds the level with the start's builder and plays it through the engine stand-in.
public class JobTests
{
	/// <summary>
	/// Captures console output; Ads counts the interstitial lines that the Chartboost stub writes
	/// into it.
	/// </summary>
	readonly StringWriter log = new StringWriter();

	// savedLevel -1 is a new game. Two frames: the level starts, then the enemies it spawned.
	LevelManager Begin(int savedLevel)
	{
		Console.SetOut(log);
		// Each test starts with no saved level; savedLevel -1 leaves it that way.
		File.Delete("PlayerPrefs.txt");
		if (savedLevel >= 0)
		{
			PlayerPrefs.SetInt("level", savedLevel);
		}
		Application.levels = new Action[] { Program.BuildLevel };
		Application.LoadLevel(0);
		Application.Run(0.04f);
		return LevelManager.instance;
	}

	static TankController Player => LevelManager.GetPlayer().GetComponent<TankController>();
	static AIController[] Enemies => Object.FindObjectsOfType<AIController>();
	static Projectile[] Shots => Object.FindObjectsOfType<Projectile>();
	static Transform[] Explosions => Object.FindObjectsOfType<Transform>().Where(t => t.gameObject.name == "Explosion").ToArray();

	/// <summary>
	/// Splitting on the phrase gives one more piece than it has matches: two requests give three
	/// pieces, hence 2.
	/// </summary>
	int Ads(string location) => log.ToString().Split("interstitial at " + location).Length - 1;

	/// <summary>
	/// The key is seen only in the first frame, because Run clears the keys after each frame; the
	/// rest of the time lets its effects play out.
	/// </summary>
	static void Press(KeyCode key, float seconds)
	{
		Input.keys.Add(key);
		Application.Run(seconds);
	}

	static void Touch(float x)
	{
		Input.touches.Add(new Touch { phase = TouchPhase.Ended, rawPosition = new Vector2(x, 300) });
		Application.Run(0.1f);
	}

	[Fact]
	public void StartLevelSpawnsFromTheSavedLevel()
	{
		Begin(-1);
		Assert.Equal(3, Enemies.Length);
		Assert.Equal(1, Ads("Default"));

		LevelManager level = Begin(3);
		AIController[] enemies = Enemies;
		// The tests expect 3 + 2 × saved level enemies: 3 for a new game or level 0, 7 for level
		// 2, 9 here, and 27 for level 12. They are placed on the three spawn points in turn.
		Assert.Equal(9, enemies.Length);
		for (int i = 0; i < enemies.Length; i++)
		{
			Assert.Equal(level.spawnPoints[i % 3].position, enemies[i].transform.position);
		}
		Assert.Equal(level.playerSpawns[1].position, level.player.transform.position);
	}

	[Fact]
	public void HudShowsEnemiesLeftAndHealthPercent()
	{
		LevelManager level = Begin(2);
		Assert.Equal("7 / 7", level.enemyCountLabel.text);
		TankHealth health = level.player.GetComponent<TankHealth>();
		health.maxHealth = 120;
		// Health stayed at the builder's 100 when maxHealth was raised afterwards, so (100 - 70) /
		// 120 = 25 %.
		health.Damage(70);
		Enemies[0].GetComponent<TankHealth>().Damage(1);
		Application.Run(Time.deltaTime);
		Assert.Equal("6 / 7", level.enemyCountLabel.text);
		Assert.Equal("25 %", level.playerHealth.text);
	}

	[Fact]
	public void BodyStickDrivesTheHullTowardItsDirectionFromTheTurret()
	{
		Begin(-1);
		TankController player = Player;
		TankMovement move = player.moveScript;
		player.towerController.horizontal = 1;
		// At 90 degrees a second, half a second turns the turret 45 degrees, so the hull has to
		// turn to reach it.
		Application.Run(0.5f);
		player.towerController.horizontal = 0;
		player.bodyController.vertical = 1;
		Application.Run(2);
		Assert.True(Vector3.Angle(move.body.forward, move.tower.forward) <= move.eps);
		Vector3 from = player.transform.position;
		Application.Run(0.5f);
		Assert.True(Vector3.Angle(player.transform.position - from, move.body.forward) < 1);
		Assert.True(Vector3.Distance(player.transform.position, from) > 1);
		Assert.Equal(0.5f, move.moveSound.volume);

		// Inside the deadzone: no turn, no thrust, no sound.
		player.bodyController.vertical = 0;
		// 0.15 is under the 0.2 body deadzone.
		player.bodyController.horizontal = 0.15f;
		Application.Run(2);
		Vector3 facing = move.body.forward;
		from = player.transform.position;
		Application.Run(0.5f);
		Assert.True(Vector3.Distance(player.transform.position, from) < 0.01f);
		Assert.Equal(facing, move.body.forward);
		Assert.Equal(0f, move.moveSound.volume);
	}

	[Fact]
	public void HullTurnsTheShorterWayAndHoldsWithinEps()
	{
		Begin(-1);
		TankController player = Player;
		TankMovement move = player.moveScript;
		// The hull stands at -170 from the turret and the stick points at 170: 20 degrees apart.
		move.body.Rotate(new Vector3(0, -170, 0));
		Vector3 stick = new Vector3((float)Math.Sin(170 * Math.PI / 180), 0, (float)Math.Cos(170 * Math.PI / 180));
		player.bodyController.horizontal = stick.x;
		player.bodyController.vertical = stick.z;
		Application.Run(0.1f);
		// Five frames at 90 degrees a second turn the hull 9 degrees: the short way leaves it 11
		// degrees from the stick, while the long way would leave it 29.
		Assert.True(Vector3.Angle(move.body.forward, stick) < 20);

		Application.Run(1);
		Vector3 held = move.body.forward;
		Application.Run(0.5f);
		Assert.Equal(held, move.body.forward);
		Assert.True(Vector3.Angle(held, stick) <= move.eps);
	}

	[Fact]
	public void TurretStickTurnsTheTurretAtItsSpeedTimesTheStick()
	{
		Begin(-1);
		TankController player = Player;
		player.towerController.horizontal = 0.5f;
		// 0.5 × 90 degrees for 1 s is 45 degrees; 0.1 is under the 0.2 turret deadzone, so the
		// second second adds nothing, and a positive stick turns +z toward +x.
		Application.Run(1);
		player.towerController.horizontal = 0.1f;
		Application.Run(1);
		Vector3 facing = player.moveScript.tower.forward;
		Assert.InRange(Vector3.Angle(Vector3.forward, facing), 44.5f, 45.5f);
		Assert.True(facing.x > 0);
	}

	[Fact]
	public void SpaceOrATouchOnTheRightHalfFiresOncePerCooldown()
	{
		Begin(-1);
		Weapon weapon = Player.weapon;
		Player.towerController.horizontal = 1;
		Application.Run(0.5f);
		Player.towerController.horizontal = 0;
		Press(KeyCode.Space, 0.1f);
		Projectile shot = Assert.Single(Shots);
		Assert.True(weapon.shotSound.isPlaying);
		Assert.True(Vector3.Angle(shot.transform.forward, weapon.transform.forward) < 0.1f);
		Assert.True(Vector3.Angle(shot.rigidbody.velocity, weapon.transform.forward) < 0.1f);

		// Still within the 1 s cooldown, so no shot. The touch at x 300 lies in the left half of
		// the 800-wide screen and is ignored; by the touch at 500, the cooldown has passed.
		Press(KeyCode.Space, 1);
		Touch(Screen.width / 2 - 100);
		Assert.Single(Shots);
		Touch(Screen.width / 2 + 100);
		Assert.Equal(2, Shots.Length);
	}

	[Fact]
	public void AShotDamagesTheTankWhoseHullItHitsAndExplodesOnceBehindItself()
	{
		Begin(-1);
		// The second enemy stands at (0, 14), straight ahead of the unturned player turret.
		AIController target = Enemies[1];
		TankHealth health = target.GetComponent<TankHealth>();
		health.health = 50;
		Press(KeyCode.Space, 1);
		Projectile shot = Assert.Single(Shots);
		Transform explosion = Assert.Single(Explosions);
		Assert.Equal(40, health.health);
		Assert.Equal(target.moveScript.body, explosion.parent);
		Assert.True(Vector3.Distance(explosion.position, shot.transform.position - shot.transform.forward * 2) < 0.01f);
		Assert.False(shot.GetComponentInChildren<Renderer>().enabled);

		// Past the removal and past the lifetime, which must not explode it again.
		Application.Run(1.6f);
		Assert.Empty(Explosions);
		Assert.Empty(Shots);
	}

	[Fact]
	public void AShotThatHitsNothingExplodesOnceAtItsLifetime()
	{
		Begin(-1);
		TankController player = Player;
		// A full left stick for 1 s turns the turret 90 degrees to face -x, away from all spawn
		// points.
		player.towerController.horizontal = -1;
		Application.Run(1);
		player.towerController.horizontal = 0;
		Press(KeyCode.Space, 2.1f);
		Projectile shot = Assert.Single(Shots);
		Assert.Null(Assert.Single(Explosions).parent);
		Assert.Equal(Vector3.zero, shot.rigidbody.velocity);
		// 20 units a second for a lifetime of 2 s is 40 units from the fire point.
		Assert.InRange(Vector3.Distance(shot.transform.position, player.weapon.firePoint.position), 39, 41);
	}

	[Fact]
	public void ATankAtZeroHealthExplodesAndOnlyTheFirstDeathCounts()
	{
		LevelManager level = Begin(-1);
		TankHealth enemy = Enemies[0].GetComponent<TankHealth>();
		// The enemy has 1 health, so the second Damage falls on a tank that is already dead.
		enemy.Damage(1);
		enemy.Damage(1);
		Application.Run(Time.deltaTime);
		Assert.Equal(2, Enemies.Length);
		Assert.Equal(2, LevelManager.enemyCount);
		Assert.Equal(level.spawnPoints[0].position, Assert.Single(Explosions).position);
		Application.Run(5);
		Assert.Empty(Explosions);

		TankHealth player = level.player.GetComponent<TankHealth>();
		player.Damage(100);
		player.Damage(100);
		Assert.Equal(1, Ads("MainMenu"));
		// Two lethal hits give one MainMenu ad, and the player object is not removed.
		Assert.True(level.player);
	}

	[Fact]
	public void EnemiesWaitFiveSecondsThenFireAndSteerAtThePlayer()
	{
		LevelManager level = Begin(-1);
		// Together with the 0.04 s from Begin, this stays just under 5 s.
		Application.Run(4.9f);
		Assert.All(Enemies, e => Assert.False(e.weapon.shotSound.isPlaying));
		Assert.All(Enemies, e => Assert.Contains(e.transform.position, level.spawnPoints.Select(p => p.position)));

		level.player.transform.position = new Vector3(20, 0, 0);
		Application.Run(3);
		Assert.NotEmpty(Enemies);
		foreach (AIController enemy in Enemies)
		{
			Vector3 toPlayer = level.player.transform.position - enemy.transform.position;
			Assert.True(enemy.weapon.shotSound.isPlaying);
			Assert.True(Vector3.Angle(enemy.moveScript.body.forward, toPlayer) < 10);
			Assert.True(Vector3.Angle(enemy.moveScript.tower.forward, toPlayer) < 10);
		}

		// Inside minDistance of the last sample the tank stops and its engine falls silent.
		AIController near = Enemies[0];
		level.player.GetComponent<TankHealth>().health = 1000;
		// Three units ahead is inside minDistance 6; with refreshRate 1, the next sample within 2
		// s sees it.
		level.player.transform.position = near.transform.position + near.moveScript.body.forward * 3;
		Application.Run(2);
		Vector3 stopped = near.transform.position;
		Application.Run(0.5f);
		Assert.True(Vector3.Distance(near.transform.position, stopped) < 0.01f);
		Assert.Equal(0f, near.moveScript.moveSound.volume);
	}

	[Fact]
	public void KillingTheLastEnemySavesTheNextLevelAndReloadsWithTwoMore()
	{
		// Level 1 has 5 enemies. Killing all of them should save level 2, and the reload should
		// follow 3 s later.
		LevelManager level = Begin(1);
		foreach (AIController enemy in Enemies)
		{
			enemy.GetComponent<TankHealth>().Damage(1);
		}
		Assert.Equal(2, PlayerPrefs.GetInt("level"));
		Assert.Equal(1, Ads("MainMenu"));
		Application.Run(2.9f);
		Assert.True(level);
		Application.Run(0.2f);
		// The old manager counts as false once LoadLevel has removed its object.
		Assert.False(level);
		Assert.Equal("7 / 7", LevelManager.instance.enemyCountLabel.text);
	}

	[Fact]
	public void FromLevelTwoEachKillAsksForAnAdOneTimeInTwo()
	{
		Begin(12);
		// 26 of 27 kills: all or none of them asking is a 1 in 2^25 chance.
		foreach (AIController enemy in Enemies.Skip(1))
		{
			enemy.GetComponent<TankHealth>().Damage(1);
		}
		Assert.InRange(Ads("MainMenu"), 1, 25);
	}

	[Fact]
	public void RLosesTheLevelKeepsItAndReloadsAsMany()
	{
		LevelManager level = Begin(-1);
		// A new game lost with R saves level 0 and rebuilds 3 enemies after 3 s.
		Press(KeyCode.R, Time.deltaTime);
		Assert.True(PlayerPrefs.HasKey("level"));
		Assert.Equal(0, PlayerPrefs.GetInt("level"));
		Assert.Equal(1, Ads("MainMenu"));
		Application.Run(3.1f);
		Assert.False(level);
		Assert.Equal(3, Enemies.Length);
	}

	[Fact]
	public void EscapeAsksForAnInterstitialAtMainMenu()
	{
		Begin(-1);
		Press(KeyCode.Escape, Time.deltaTime);
		Assert.Equal(1, Ads("MainMenu"));
	}
}
