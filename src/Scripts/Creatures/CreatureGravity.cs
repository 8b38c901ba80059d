/*
 * Once creatureActivate sets bActive, each Update lowers a vertical speed by gravitySpeed per
 * frame, not scaled by time, clamps it at gravityMax and sends it as setVerticalSpeed.
 * creatureJump starts an upward jump; CreatureJump drops straight to gravityMax.
 */
using UnityEngine;

[RequireComponent (typeof(CharacterController))]
public class CreatureGravity : MonoBehaviour 
{
	public			bool			bActive				= false;
	
	private			float			verticalSpeed		= 0;
	public			float			jumpSpeed			= 6;
	public			float			gravitySpeed		= 1;
	public			float			gravityMax			= -6;
	
	private void CreatureJump()
	{
		verticalSpeed = gravityMax;
	}

	private void creatureJump()
	{
		verticalSpeed = jumpSpeed;
	}
	
	private void creatureActivate()
	{
		bActive		= true;	
	}
	
	private void Update()
	{
		if (!bActive)
			return;
		
		verticalSpeed					-= gravitySpeed;
	
		if (verticalSpeed < gravityMax)
			verticalSpeed = gravityMax;
		
		SendMessage("setVerticalSpeed", verticalSpeed);
	}
}
