/*
 * Moves a tank with a physics body and a tower that rotates separately. MoveTank, MoveTowardsPoint
 * and RotateTower only store turn signs and a traction flag. Update turns the body and tower from
 * that state, and FixedUpdate pushes the body. The state stays in place until the next call, so a
 * zero direction is needed to stop.
 */
using System;
using UnityEngine;

public class TankMovement : MonoBehaviour
{
    public Transform tower;
    public Transform body;
    public Rigidbody rigidBody;

    public float bodyRotationSpeed;
    public float towerRoationSpeed;
    public float traction;

    protected Vector3 towerFaceDirection;
    protected Vector3 bodyFaceDirection;

    protected float currBodyRotationSpeed;
    protected float currTowerRotationSpeed;
    protected float currTraction;

    public float eps;

    public AudioSource moveSound;

    private void Update()
    {
        // rotate the tower
        if (currTowerRotationSpeed != 0)
        {
            // The tower rate scales with the input. At speed 90, input 0.5 and 60 fps, it turns
            // 0.75 degrees per frame.
            float angle = towerRoationSpeed * Time.deltaTime * currTowerRotationSpeed;
            tower.transform.Rotate(new Vector3(0, angle, 0));
        }

        // rotate the body
        if (currBodyRotationSpeed != 0)
        {
            // Only the sign is used, so the body always turns at full bodyRotationSpeed.
            float angle = bodyRotationSpeed * Time.deltaTime * Mathf.Sign(currBodyRotationSpeed);
            body.transform.Rotate(new Vector3(0, angle, 0));
        }
    }

    private void FixedUpdate()
    {
        // move forwards
        if (currTraction != 0)
        {
            rigidBody.AddForce(body.transform.forward * Mathf.Sign(currTraction) * traction);
        }
    }

    public void RotateTowerTowardsPoint(Vector3 point)
    {
        Vector3 dirToPoint = point - transform.position;
        dirToPoint.y = tower.forward.y;

        float angle = Vector3.Angle(dirToPoint, tower.forward);
        Debug.Log(Mathf.Sign(Vector3.Cross(dirToPoint, tower.forward).y));
        Debug.Log(angle);
        Debug.Break();
    }

    public void RotateTower(float direction)
    {
        currTowerRotationSpeed = direction;
    }

    public void MoveTank(Vector3 direction)
    {
        if (direction == Vector3.zero)
        {
            currBodyRotationSpeed = 0;
            currTraction = 0;
            moveSound.volume = 0f;
            return;
        }
            

        direction.Normalize();

        // how do we need to turn to be facing in this direction?
        float newAngle = Vector3.Angle(Vector3.forward, direction) * Mathf.Sign(Vector3.Cross(Vector3.forward, direction).y);
        // how do we need to turn to be facing the way we were?
        float currAngle = Vector3.Angle(tower.forward, body.forward) * Mathf.Sign(Vector3.Cross(tower.forward, body.forward).y);

        float totalRotation = newAngle - currAngle;
        // The difference can reach ±360, and wrapping picks the shorter turn: 170 - (-170) = 340
        // becomes -20.
        if (Mathf.Abs(totalRotation) > 180)
        {
            totalRotation -= 360 * Mathf.Sign(totalRotation);
        }

        // Traction is 1 in both branches, so the tank drives forward while it turns.
        if (Mathf.Abs(totalRotation) > eps)
        {
            currBodyRotationSpeed = Mathf.Sign(totalRotation);
            currTraction = 1f;
        }
        else
        {
            currBodyRotationSpeed = 0f;
            currTraction = 1f;
        }

        moveSound.volume = 0.5f;
    }

    public void MoveTowardsPoint(Vector3 point)
    {
        // Setting the point to the tank's height keeps the angles in the horizontal plane.
        point.y = transform.position.y;
        Vector3 dirToPoint = point - transform.position;

        // track

        // how do we need to turn to be facing in this direction?
        float newAngle = Vector3.Angle(body.forward, dirToPoint) * Mathf.Sign(Vector3.Cross(body.forward, dirToPoint).y);

        if (Mathf.Abs(newAngle) > 180)
        {
            newAngle -= 360 * Mathf.Sign(newAngle);
        }

        if (Mathf.Abs(newAngle) > eps)
        {
            currBodyRotationSpeed = Mathf.Sign(newAngle);
            currTraction = 1f;
        } else
        {
            currBodyRotationSpeed = 0f;
            currTraction = 1f;
        }

        // turret

        // how do we need to turn to be facing in this direction?
        newAngle = Vector3.Angle(tower.forward, dirToPoint) * Mathf.Sign(Vector3.Cross(tower.forward, dirToPoint).y);

        if (Mathf.Abs(newAngle) > 180)
        {
            newAngle -= 360 * Mathf.Sign(newAngle);
        }

        // The tower uses a fixed 5-degree tolerance rather than eps.
        if (Mathf.Abs(newAngle) > 5)
        {
            currTowerRotationSpeed = Mathf.Sign(newAngle);
        }
        else
        {
            currTowerRotationSpeed = 0f;
        }
    }
}
