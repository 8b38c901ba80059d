/*
 * Turns messages into legacy Animation playback: isMoving and isJumping set flags that Update maps
 * each frame to a run or idle crossfade, or to stopping every clip while jumping. Death and block
 * clear animate so Update stops overriding them until setAnimated, creatureActivate or
 * endBlockingAnimation set it again.
 */
using UnityEngine;

public class CreatureAnimation : MonoBehaviour 
{
	private			bool			moving				= false;
	private			bool			jumping				= false;
	public			bool			animate				= true;
	
	private void Update()
	{
		if (animate) {
			if (jumping) {
				animation.Stop();
			}
			else  {
				if (moving) {
					animation.CrossFade ("run");
				}
				else {
					animation.CrossFade("idle");
				}
			}
		}
	}
	
	private void isMoving(bool newMoving)
	{
		moving			= newMoving;
	}
		
	private	void isJumping(bool newJumping)
	{
		jumping			= newJumping;	
	}
	
	private void playHurtingAnimation()
	{
		animation.CrossFade("hit");
	}
	
	private void playDyingAnimation()
	{
		animate = false;
		animation.Play("death");
	}
	
	private void playBlockingAnimation()
	{
		animate = false;
		animation.Play("block");
	}
	
	private void endBlockingAnimation()
	{
		animate = true;
		animation.Stop("block");
	}
	
	private void setAnimated(bool newAnimate)
	{
		animate = newAnimate;
		
		if (!newAnimate)
			animation.Stop ();
	}
	
	/**
	 * Messages:
	 * Incoming: SendMessage("setAnimated", boolean);
	 */
	private void creatureActivate()
	{
		setAnimated (true);	
	}
}
