/*
 * Routes each HUD button press to the game action chosen by the action field. Pressing down fires
 * shots, uses powerups, pauses, resumes, reloads scenes, or sets the direction and pedal input.
 * Releasing clears the gas or brake flag for those buttons.
 */
using UnityEngine;

public class HUDButtons : MonoBehaviour
{
	
	public Action action;
	
	public enum Action
	{
		nitro,
		shoot,
		nuke,
		revive,
		pause,
		home,
		resume,
		restart,
		left,
		right,
		gas,
		brake
	}
	
	void Start ()
	{
	
	}
	
	void OnPress (bool isDown)
	{
		if (isDown) {
			
			if (action == Action.shoot) {
				GameManager.instance.playerCarBehaviour.Shoot();
			} else if (action == Action.nitro) {
				// Powerups are ignored while paused, whereas revive below requires HP at or below
				// zero.
				if (!GameManager.instance.pause) {
					BonusManager.instance.UseNitro();
				}
				
			} else if (action == Action.nuke) {
				if (!GameManager.instance.pause) {
					BonusManager.instance.UseNuke();
				}
				
			} else if (action == Action.revive) {
				if (GameManager.instance.playerHP <= 0) {
					BonusManager.instance.UseLife ();
				}
			} else if (action == Action.pause) {
				GameManager.instance.pause = true;	
				HUD.instance.pause.gameObject.SetActive(true);
				HUD.instance.hud.gameObject.SetActive(false);
				
			}else if(action == Action.resume){
				// Resume unpauses only a living player, but the pause and HUD panels swap back
				// either way.
				if(GameManager.instance.playerHP > 0){
					GameManager.instance.pause = false;
				}
				HUD.instance.pause.gameObject.SetActive(false);
				HUD.instance.hud.gameObject.SetActive(true);
			}else if(action == Action.restart){		
				Application.LoadLevel(Application.loadedLevelName);	
				
			}else if(action == Action.home){
				AdMobController.instance.ShowBanner();
				Application.LoadLevel("main menu");
			}else if( action == Action.left){
				PlayerInput.instance.buttonDirection = -1;
			}else if( action == Action.right){
				PlayerInput.instance.buttonDirection = 1;
			}
			
			
			if(action == Action.gas){
				GameManager.instance.gassIsPressed = true;
			}
			
			if(action == Action.brake){
				GameManager.instance.brakeIsPressed = true;
			}
			
			
		}else{
			
			// Releasing any HUD button, not only left or right, resets the button direction to
			// zero.
			PlayerInput.instance.buttonDirection = 0;
			
			if(action == Action.gas){
				GameManager.instance.gassIsPressed = false;
			}
			
			if(action == Action.brake){
				GameManager.instance.brakeIsPressed = false;
			}
		}
	}
	
	void OnHover (bool isOver)
	{
	}
}
