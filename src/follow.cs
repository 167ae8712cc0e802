using UnityEngine;

public class follow : MonoBehaviour {
	
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Copies the car's position every frame and needs CarBehaviour.instance to be set first.
		transform.position = CarBehaviour.instance.rigidbody.transform.position;
	}
}
