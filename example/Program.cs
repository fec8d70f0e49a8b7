// The start: builds the level in code, as a scene would hold it, and runs the game from typed
// commands, one a line (README).
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		// Typed numbers are then parsed, and the report's time formatted, with a dot as the
		// decimal mark whatever the machine's culture.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Level 0 is the builder below; LoadLevel clears every object in the scene before calling
		// it.
		Application.levels = new Action[] { BuildLevel };
		Application.LoadLevel(0);
		for (string line; (line = Console.ReadLine()) != null; )
		{
			// An empty or all-space line gives no words, so word[0] throws
			// IndexOutOfRangeException and is reported as an unknown command.
			string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			TankController player = LevelManager.GetPlayer().GetComponent<TankController>();
			try
			{
				switch (word[0])
				{
					case "move":
						// Sets the body stick's deflection, which its GetAxis hands back; for
						// example, move 0 1 pushes it fully forward.
						player.bodyController.horizontal = float.Parse(word[1]);
						player.bodyController.vertical = float.Parse(word[2]);
						break;
					case "turn":
						player.towerController.horizontal = float.Parse(word[1]);
						break;
					case "key":
						// An unknown key name makes Enum.Parse throw ArgumentException. The key
						// counts as pressed only in the first frame of the next wait, since Run
						// clears keys and touches after each frame.
						Input.keys.Add(Enum.Parse<KeyCode>(word[1]));
						break;
					case "touch":
						Input.touches.Add(new Touch { phase = TouchPhase.Ended, rawPosition = new Vector2(float.Parse(word[1]), float.Parse(word[2])) });
						break;
					case "wait":
						// Run rounds seconds / 0.02 to whole frames: wait 1 runs 50 frames, while
						// wait 0.005 runs none and still reports.
						Application.Run(float.Parse(word[1]));
						Report();
						break;
					default:
						throw new FormatException();
				}
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Console.WriteLine("unknown command: " + line);
			}
		}
	}

	static void Report()
	{
		LevelManager level = LevelManager.instance;
		// Time with two decimals, the two HUD labels, then positions with one decimal each, such
		// as player (0.0, 0.0, 0.0).
		string report = Time.time.ToString("F2") + " s | " + level.enemyCountLabel.text + " | " + level.playerHealth.text + " | player " + level.player.transform.position + " | enemies";
		// Only live objects are searched, so the inactive enemy template built below is left out.
		foreach (AIController enemy in UnityEngine.Object.FindObjectsOfType<AIController>())
		{
			report += " " + enemy.transform.position;
		}
		Console.WriteLine(report);
	}

	public static void BuildLevel()
	{
		GameObject explosion = new GameObject("Explosion");
		Projectile projectile = Make<Projectile>("Projectile");
		projectile.gameObject.AddComponent<Rigidbody>();
		projectile.gameObject.AddComponent<Collider>().radius = 0.25f;
		projectile.gameObject.AddComponent<AudioSource>();
		projectile.gameObject.AddComponent<Renderer>();
		projectile.speed = 20;
		projectile.lifeTime = 2;
		projectile.destrucionTime = 1;
		projectile.damage = 10;
		projectile.explosionPrefab = explosion;

		// Enemy template with health 1. It and the other templates are made inactive below, so Run
		// never finds, starts or updates them.
		AIController enemy = Tank<AIController>(1, projectile.gameObject, explosion);
		enemy.refreshRate = 1;
		enemy.minDistance = 6;
		explosion.SetActive(false);
		projectile.gameObject.SetActive(false);
		enemy.gameObject.SetActive(false);

		TankController player = Tank<TankController>(100, projectile.gameObject, explosion);
		player.bodyController = Make<CNAbstractController>("BodyStick");
		player.towerController = Make<CNAbstractController>("TowerStick");

		LevelManager level = Make<LevelManager>("LevelManager");
		level.spawnPoints = new[] { Place("Spawn", -10, 10), Place("Spawn", 0, 14), Place("Spawn", 10, 10) };
		level.playerSpawns = new[] { Place("PlayerSpawn", 0, 0), Place("PlayerSpawn", 0, -4) };
		level.player = player.gameObject;
		level.enemyPrefab = enemy.gameObject;
		level.enemyCountLabel = Make<TextMesh>("EnemyCountLabel");
		level.playerHealth = Make<TextMesh>("PlayerHealthLabel");
		Make<AdManager>("AdManager");
		Make<ShootButton>("ShootButton").weapon = player.weapon;
	}

	// One tank: the root drives, the hull child is hit, the turret child fires.
	static T Tank<T>(float maxHealth, GameObject projectile, GameObject explosion) where T : TankController, new()
	{
		// Drag 4 scales velocity by 1 - 4 × 0.02 = 0.92 in each physics step.
		GameObject root = new GameObject("Tank");
		TankHealth health = root.AddComponent<TankHealth>();
		health.maxHealth = maxHealth;
		health.explosionPrefab = explosion;
		TankMovement move = root.AddComponent<TankMovement>();
		move.rigidBody = root.AddComponent<Rigidbody>();
		move.rigidBody.drag = 4;
		move.moveSound = root.AddComponent<AudioSource>();
		// Hits are found on this hull child; with radius 1.5 against a projectile's 0.25, they
		// meet within 1.75 units of its centre.
		Collider hull = Make<Collider>("Hull", root.transform);
		hull.radius = 1.5f;
		move.body = hull.transform;
		move.bodyRotationSpeed = 90;
		move.towerRoationSpeed = 90;
		move.traction = 20;
		move.eps = 3;

		T controller = root.AddComponent<T>();
		controller.moveScript = move;
		controller.towerRotationDeadzone = 0.2f;
		controller.bodyMovementDeadzone = 0.2f;
		controller.weapon = Make<Weapon>("Turret", root.transform);
		move.tower = controller.weapon.transform;
		// Place sets a world position before parenting, and the parent setter keeps it, so 2 and 3
		// units ahead of the turret are local offsets only because the new tank stands unturned at
		// the origin.
		controller.weapon.firePoint = Place("FirePoint", 0, 2, move.tower);
		controller.weapon.aimPoint = Place("AimPoint", 0, 3, move.tower);
		controller.weapon.projectilePrefab = projectile;
		controller.weapon.cooldown = 1;
		controller.weapon.shotSound = controller.weapon.gameObject.AddComponent<AudioSource>();
		return controller;
	}

	/// <summary>
	/// Always on the ground plane, y = 0; with a parent, the given x and z still end up as the
	/// world position.
	/// </summary>
	static Transform Place(string name, float x, float z, Transform parent = null)
	{
		Transform place = new GameObject(name).transform;
		place.position = new Vector3(x, 0, z);
		place.parent = parent;
		return place;
	}

	static T Make<T>(string name, Transform parent = null) where T : Component, new()
	{
		return Place(name, 0, 0, parent).gameObject.AddComponent<T>();
	}
}
