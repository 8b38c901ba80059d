/*
 * Configures seven clips on this object's Animation. idle loops on layer 1, while attack and beat0
 * to beat4 play once on layer 2, and all of them run at half speed. Every named clip must exist on
 * the component.
 */
using UnityEngine;

public class MainMenuAnimation : MonoBehaviour {

	void Start() {
		animation["idle"].layer = 1;
		animation["attack"].layer = 2;
		animation["beat0"].layer = 2;
		animation["beat1"].layer = 2;
		animation["beat2"].layer = 2;
		animation["beat3"].layer = 2;
		animation["beat4"].layer = 2;
		
		animation["idle"].wrapMode = WrapMode.Loop;		
		animation["attack"].wrapMode = WrapMode.Once;		
		animation["beat0"].wrapMode = WrapMode.Once;		
		animation["beat1"].wrapMode = WrapMode.Once;		
		animation["beat2"].wrapMode = WrapMode.Once;		
		animation["beat3"].wrapMode = WrapMode.Once;		
		animation["beat4"].wrapMode = WrapMode.Once;		
		
		animation["idle"].speed = 0.5f;
		animation["attack"].speed = 0.5f;
		animation["beat0"].speed = 0.5f;
		animation["beat1"].speed = 0.5f;
		animation["beat2"].speed = 0.5f;
		animation["beat3"].speed = 0.5f;
		animation["beat4"].speed = 0.5f;
	}
}
