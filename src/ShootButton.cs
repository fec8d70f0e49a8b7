/*
 * Fires the weapon when a touch ends on the right half of the screen or when Space is pressed.
 */
using UnityEngine;

public class ShootButton : MonoBehaviour {

	public Camera guiCamera;
	public Weapon weapon;
	
	// Update is called once per frame
	void Update () {
		for (int i = 0; i < Input.touchCount; i++) 
		{
			Touch touch = Input.GetTouch(i);
			if(touch.phase == TouchPhase.Ended)
			{
				if(touch.rawPosition.x > Screen.width/2)
				{
					weapon.Shoot();
				}
			}
		}

		if(Input.GetKeyDown(KeyCode.Space))
		{
			weapon.Shoot();
		}
	}

}
