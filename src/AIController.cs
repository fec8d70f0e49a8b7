/*
 * Drives an enemy tank: the player's position is re-cached every refreshRate seconds, and from
 * five seconds after Start the tank fires whenever its weapon allows and moves toward that cached
 * point.
 */
using UnityEngine;

public class AIController : TankController {
	
	public Transform player;
	public float refreshRate;
	public float minDistance;
	public float fireDelay;
	protected bool isActive;

	protected Vector3 playerPosition;

	private void Start () 
	{
		player = LevelManager.GetPlayer().transform;
		playerPosition = player.position;

		InvokeRepeating("MoveToPlayer", 0, refreshRate);

		Invoke("Activate", 5);
	}

	public void Activate ()
	{
		isActive = true;
	}
	
	private void Update () 
	{
		if(!isActive)
		{
			return;
		}
		
		if(weapon.CanShoot)
		{
			weapon.Shoot();
		}
		
		// Stops within minDistance of the cached point, not the live position.
		if(Vector3.Distance(transform.position, playerPosition) < minDistance)
		{
			moveScript.MoveTank(Vector3.zero);
			return;
		}
		
		moveScript.MoveTowardsPoint(playerPosition);
	}
	
	public void MoveToPlayer()
	{
		playerPosition = player.position;
	}
}
