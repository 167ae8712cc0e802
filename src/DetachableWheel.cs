/*
 * Manages a wheel that starts parented to a truck with its mesh collider off. DetachWheel
 * unparents it, and after the next physics step adds a rigidbody at a fifth of its mass. The wheel
 * keeps the given velocity and gets a spin and a sideways-and-up impulse away from the truck. The
 * wheel is destroyed two seconds later.
 */
using UnityEngine;
using System.Collections;

public class DetachableWheel : MonoBehaviour
{
	private MeshCollider meshCollider;
	private Transform truck;
	
	private void Start(){
		meshCollider = transform.GetComponentInChildren<MeshCollider>();
		meshCollider.enabled = false;
		truck = transform.parent;
	}
	
	public void DetachWheel(Vector3 velocity){		
		transform.parent = null;
		StartCoroutine(AddRigid(velocity));
		
	}
	
	IEnumerator AddRigid(Vector3 velocity){
		yield return new WaitForFixedUpdate();
		gameObject.AddComponent<Rigidbody>();
		rigidbody.mass /= 5;
		rigidbody.velocity = velocity;
		rigidbody.AddTorque(Vector3.up + Vector3.right * 2);
		rigidbody.AddForce((GnatMisc.Project(transform.position - truck.position, Vector3.right)).normalized + Vector3.up,ForceMode.Impulse);
		yield return new WaitForSeconds(2f);
		Destroy ( gameObject );
	}
	
	public void ActivateCollider(){
		meshCollider.enabled = true;	
	}

}
