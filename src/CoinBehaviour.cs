/*
 * When something named "player" enters the trigger, adds a coin, plays the pickup sound and
 * destroys the coin.
 */
using UnityEngine;

public class CoinBehaviour : MonoBehaviour {
	
	private void OnTriggerEnter(Collider other) {
		if(other.gameObject.name == "player") {
			GameManager.instance.coins++;
			SingletonBehaviour<SoundManager>.instance.CoinPickUp();
			Destroy(gameObject);
		}
	}
}
