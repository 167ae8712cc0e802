/*
 * When the object named "player" hits a barrier, pushes the player car two tracks away from the
 * barrier's x side and damages it.
 */
using UnityEngine;

public class RoadBarrierBehaviour : MonoBehaviour {
	
	private void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.name == "player") {
			float distance = transform.position.x - GameManager.instance.playerCarBehaviour.transform.position.x;
			// Within 0.2 units either way, only the damage applies.
			if(distance < -0.2f) {
				GameManager.instance.playerCarBehaviour.ChangeTrack(1,false);
				GameManager.instance.playerCarBehaviour.ChangeTrack(1,false);
			}
			else if(distance > 0.2f) {
				GameManager.instance.playerCarBehaviour.ChangeTrack(-1,false);
				GameManager.instance.playerCarBehaviour.ChangeTrack(-1,false);
			}
			
			GameManager.instance.DamagePlayer(0.1f, true);
		}
	}
}
