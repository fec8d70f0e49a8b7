/*
 * Reads two on-screen stick controllers each frame and passes them to TankMovement: one stick's
 * horizontal axis turns the tower, the other's two axes steer the body. Input inside a deadzone is
 * sent as zero, which stops that motion. The R key reports the player killed to LevelManager.
 */
using UnityEngine;

public class TankController : MonoBehaviour
{
    public CNAbstractController bodyController;
    public CNAbstractController towerController;

    public TankMovement moveScript;

    public Weapon weapon;

    public float towerRotationDeadzone;
    public float bodyMovementDeadzone;
    protected bool isTapped;

    private void Update()
    {
        float towerX = towerController.GetAxis("Horizontal");
        if (Mathf.Abs(towerX) > towerRotationDeadzone)
        {
            moveScript.RotateTower(towerX);
        }
        else
        {
            moveScript.RotateTower(0);
        }

        float bodyX = bodyController.GetAxis("Horizontal");
        float bodyY = bodyController.GetAxis("Vertical");

        // Either axis past the deadzone moves the body; with deadzone 0.2, input (0.1, 0.5) still
        // moves.
        if (Mathf.Abs(bodyX) > bodyMovementDeadzone || Mathf.Abs(bodyY) > bodyMovementDeadzone)
        {
            moveScript.MoveTank(new Vector3(bodyX, 0, bodyY));
        }
        else
        {
            moveScript.MoveTank(Vector3.zero);
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            LevelManager.OnPlayerKilled();
        }
    }
}
