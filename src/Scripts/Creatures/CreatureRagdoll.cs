/*
 * Switches a creature between animated and ragdoll physics by toggling every child Rigidbody: off,
 * bodies are kinematic and do not detect collisions; on, they simulate and collide. Awake caches
 * the objects tagged InvisibleWall and starts with the ragdoll off.
 */
using UnityEngine;

public class CreatureRagdoll : MonoBehaviour 
{
	public			string[]			jointNames;
	public			GameObject[]		joints;

	private			GameObject[]		walls;
		
	private void Awake()
	{
		walls	= GameObject.FindGameObjectsWithTag("InvisibleWall");
		setRagdoll(false);
	}
	
	private void setRagdoll(bool bActive)
	{
		
		Rigidbody[]		rigidbodies		= GetComponentsInChildren<Rigidbody>();
		
		for (int i = 0; i < rigidbodies.Length; i++) {
			rigidbodies[i].isKinematic				= !bActive;
			rigidbodies[i].detectCollisions			= bActive;
		}
	}
	
	private void addForce(Vector3 v3Force)
	{
		Rigidbody[]		rigidbodies			= GetComponentsInChildren<Rigidbody>();
		
		for (int i = 0; i < rigidbodies.Length; i++) {
			rigidbodies[i].AddForce(v3Force);
		}
	}
	
	private void addForceToJoin(string jointName)
	{
		int		iJoint	= 0;
		
		// jointNames and joints are parallel arrays, so the index of the matching name picks the
		// joint; the name has to be in the array.
		while (jointNames[iJoint] != jointName)
			iJoint++;
		
		Rigidbody 		rb = joints[iJoint].GetComponent(typeof(Rigidbody)) as Rigidbody;
		
		rb.AddForce(-Vector3.up * 100);
	}
	
	private void ignoreInvisibleWalls()
	{
		Rigidbody[]		rigidbodies 		= GetComponentsInChildren<Rigidbody>();
		
		for (int i = 0; i < rigidbodies.Length; i++) {
			for (int j = 0; j < walls.Length; j++) {
				// Bodies without a collider are skipped, and only walls found in Awake are
				// ignored.
				if (rigidbodies[i].collider)
					Physics.IgnoreCollision(rigidbodies[i].collider, walls[j].collider);
			}
		}
	}
}
