/*
 * Configures the animation clips once at start: their layers, wrap modes and half speed for most
 * of them.
 */
using UnityEngine;

public class PlayerAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Mixing transforms limit "attack" to these two bones and their children, so the rest of
		// the body keeps playing idle or run.
		animation["attack"].AddMixingTransform(transform.Find("MilkShape3D_Skeleton/Joint1/Joint2/Joint3/Joint4/Joint5/Joint6/Joint9/Joint10"));
		animation["attack"].AddMixingTransform(transform.Find("MilkShape3D_Skeleton/Joint1/Joint2/Joint3/Joint4/Joint5/Joint6/Joint14"));

	animation["idle"].layer = 1;
	animation["run"].layer = 1;

	// Layer 2 clips take priority over layer 1, so block and the attacks override idle and run.
	animation["block"].layer = 2;
		animation["attack"].layer = 2;
	animation["special"].layer = 2;
	animation["smash"].layer = 2;
	animation["tornado"].layer = 2;

		animation["idle"].wrapMode = WrapMode.Loop;
		animation["run"].wrapMode = WrapMode.Loop;
		animation["attack"].wrapMode = WrapMode.Once;
		animation["special"].wrapMode = WrapMode.Once;
		animation["smash"].wrapMode = WrapMode.Once;
		animation["tornado"].wrapMode = WrapMode.Once;
		animation["hit"].wrapMode = WrapMode.Once;
		// ClampForever holds block's last frame until the clip is stopped.
		animation["block"].wrapMode = WrapMode.ClampForever;

		animation["idle"].speed = 0.5f;
		animation["attack"].speed = 0.5f;
		animation["special"].speed = 0.5f;
		animation["smash"].speed = 0.5f;
		animation["tornado"].speed = 0.5f;
		animation["hit"].speed = 0.5f;
	}
}
