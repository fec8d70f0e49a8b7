/*
 * Runs the level loop through static state. StartLevel reads the saved level number, spawns
 * enemies and places the player. Each enemy kill lowers the count, and either reaching zero or the
 * player's death ends the level. Ending the level saves progress, shows an ad and reloads the
 * scene after three seconds. Update refreshes the enemy and health labels each frame.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {

	public static int enemyCount = 0;
    public static int levelNumber = 0;
	public Transform[] spawnPoints;
    public Transform[] playerSpawns;
	public GameObject player;
	public GameObject enemyPrefab;
	public TextMesh enemyCountLabel;
	public TextMesh playerHealth;
	protected TankHealth health;

	protected static LevelManager _instance;
	public static LevelManager instance {
		get {
			if(_instance == null)
			{
				_instance = FindObjectOfType<LevelManager>();
			}
			return _instance;
		}
	}

	public static void OnEnemyKilled ()
	{
		enemyCount--;
		Debug.Log(enemyCount);
        // From level 2 on, Random.Range(0, 2) returns 0 or 1, so an ad shows on about half of
        // kills.
        if(levelNumber >= 2 && Random.Range(0, 2) > 0)
        {
            AdManager.ShowAd();
        }
		if(enemyCount <= 0)
		{
			EndLevel(true);
		}
	}

	public static void OnPlayerKilled ()
	{
		EndLevel(false);
	}

	public static GameObject GetPlayer()
	{
		return instance.player;
	}

	// Use this for initialization
	void Start () {
		StartLevel();
	}
	
	public static void StartLevel () 
	{
        levelNumber = 0;

        if(PlayerPrefs.HasKey("level"))
        {
            levelNumber = PlayerPrefs.GetInt("level");
        }

        // Level 0 spawns 3 enemies and level 2 spawns 7; spawn points are reused by modulo when
        // enemies outnumber them.
        enemyCount = 3 + (levelNumber * 2);

		for (int i = 0; i < enemyCount; i++) 
		{
			int index = i % instance.spawnPoints.Length;
			Instantiate(instance.enemyPrefab, instance.spawnPoints[index].position, Quaternion.identity);
		}

        int playerIndex = levelNumber % instance.playerSpawns.Length;

        instance.player.transform.position = instance.playerSpawns[playerIndex].position;

        Debug.Log(levelNumber);
        Debug.Log(enemyCount);
	}

    public static void EndLevel(bool victory)
    {  
        if(victory)
        {
            levelNumber++;
        }

        // Saving even on defeat keeps the level number unchanged, so a loss replays the same
        // level.
        PlayerPrefs.SetInt("level", levelNumber);

        AdManager.ShowAd();

        instance.Invoke("Restart", 3f);
    }

    public void Restart()
    {
        Application.LoadLevel(Application.loadedLevel);
    }
	
	// Update is called once per frame
	void Update () {
		if(health == null)
		{
			health = player.GetComponent<TankHealth>();
		}

		enemyCountLabel.text = enemyCount + " / " + (3 + (levelNumber*2))  ;

		// Percent of max health, for example 30 of 120 gives 25.
		float healthLeft = (health.health * 100 / health.maxHealth);

		playerHealth.text = healthLeft + " %";
	}
}
