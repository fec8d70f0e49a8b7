/*
 * Fires a projectile from firePoint toward aimPoint, turning it about the vertical axis to face
 * the target, then blocks further shots until the cooldown passes.
 */
using UnityEngine;

public class Weapon : MonoBehaviour {

  public Transform aimPoint;
  public Transform firePoint;
  public GameObject explosionPrefab;
  public GameObject projectilePrefab;
  public float destructionTime;
  public float distance;
  public float damage;
  public float cooldown;
  protected float cooldownTimer;
  public AudioSource shotSound;


  protected bool canShoot = true;
  public bool CanShoot {
    get {
      return canShoot;
    }
  }

  public void Shoot () {
    if (canShoot)
    {
      if (shotSound != null) {
        shotSound.Play();
      }
      canShoot = false;
      cooldownTimer = 0;

      Vector3 heading = aimPoint.position - firePoint.position;
      GameObject newProjectile = Instantiate(projectilePrefab, firePoint.position, Quaternion.identity) as GameObject;

      Vector2 destination = new Vector2 (heading.x, heading.z);
      Vector2 source = new Vector2 (newProjectile.transform.forward.x, newProjectile.transform.forward.z);
      float angleToRotate = Vector2.Angle (destination, source);
      // The 2D vectors widen to Vector3 with z = 0, so the cross product lies along z and its sign
      // sets the turn direction; e.g. destination (1,0), source (0,1) gives 90° with z = +1.
      Vector3 axisOfRotation = Vector3.Cross(destination, source);
      angleToRotate *= axisOfRotation.normalized.z;


      newProjectile.transform.Rotate(new Vector3(0, angleToRotate, 0));

      Projectile projScript = newProjectile.GetComponent <Projectile> ();
      projScript.Launch (heading);

    }
  }

  void Update () {
    // Shoot resets this timer, and shooting re-enables once it strictly exceeds cooldown.
    cooldownTimer += Time.deltaTime;

    if (cooldownTimer > cooldown) {
      canShoot = true;
    }
  }


}
