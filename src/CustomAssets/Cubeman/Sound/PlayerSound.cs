/*
 * Each play method sets the clip and pitch on this object's AudioSource and starts it.
 */
using UnityEngine;

public class PlayerSound : MonoBehaviour {

	public AudioClip[] soundAttack;
	public AudioClip[] soundCombo;
	public AudioClip soundTornado;
	public AudioClip soundSmash;
	private int iPitch = 1;
	
	void playAttackSound() {
		AudioClip sound = soundAttack[Random.Range(0, soundAttack.Length)];
		// Attack and combo sounds shift the current pitch by 0.1 to 0.2, in a direction that flips
		// after each sound; playSound then clamps the result to 0.8 to 1.2.
		float pitch = audio.pitch + Random.Range(0.1f, 0.2f) * iPitch;
		playSound(sound, pitch);
	}
	
	void playComboSound() {
		AudioClip sound = soundCombo[Random.Range(0, soundCombo.Length)];
		float pitch = audio.pitch + Random.Range(0.1f, 0.2f) * iPitch;
		playSound(sound, pitch);
	}
	
	void playSmashSound() {
		playSound(soundSmash, 1);
	}
	
	void playTornadoSound() {
		playSound(soundTornado, 1);
	}
	
	void playSound(AudioClip sound, float newPitch) {
		newPitch = newPitch < 0.8 ? 0.8f : newPitch > 1.2 ? 1.2f : newPitch;
		audio.clip = sound;
		audio.pitch = newPitch;
		audio.Play();
		
		iPitch *= -1;
	}
}
