/*
 * Configures the enemy's legacy animation clips once at Start. Attack and hit get mixing
 * transforms, so they drive only those bones and their children and blend with the locomotion clip
 * beneath. Each clip gets a layer, a wrap mode and a playback speed.
 */
using UnityEngine;

public class EnemyAnimation : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{ 
		animation["attack"].AddMixingTransform(transform.Find("MilkShape3D_Skeleton/Joint1/Joint2/Joint3/Joint4/Joint5/Joint6/Joint9/Joint10"));
		animation["attack"].AddMixingTransform(transform.Find("MilkShape3D_Skeleton/Joint1/Joint2/Joint3/Joint4/Joint5/Joint6/Joint14"));
		animation["hit"].AddMixingTransform(transform.Find("MilkShape3D_Skeleton/Joint1/Joint2/Joint3/Joint4/Joint5"));
		
		// Layer 1 holds idle and run, layer 2 the actions and layer 3 death, so while death plays
		// it outranks every other clip.
		animation["idle"].layer	= 1;
		animation["run"].layer	= 1;

		animation["attack"].layer	= 2;
		animation["hit"].layer		= 2;
		animation["beat0"].layer	= 2;
		animation["beat1"].layer	= 2;
		animation["beat2"].layer	= 2;
		animation["beat3"].layer	= 2;
		animation["beat4"].layer	= 2;

		animation["death"].layer 	= 3;
		
		animation["idle"].wrapMode 	= WrapMode.Loop;
		animation["run"].wrapMode 	= WrapMode.Loop;
		animation["attack"].wrapMode 	= WrapMode.Once;
		animation["hit"].wrapMode 	= WrapMode.Once;
		animation["death"].wrapMode 	= WrapMode.ClampForever;
		
		animation["idle"].speed		= 0.5f;
		animation["attack"].speed	= 0.5f;
		animation["death"].speed	= 0.5f;
		animation["hit"].speed		= 0.25f;
		animation["beat0"].speed	= 0.5f;
		animation["beat1"].speed	= 0.5f;
		animation["beat2"].speed	= 0.5f;
		animation["beat3"].speed	= 0.5f;
		animation["beat4"].speed	= 0.5f;

	}
}
