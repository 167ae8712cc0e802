/*
 * Shows the "menu" panel and asks the ad controller to display its banner.
 */
using UnityEngine;

public class HomeButton : MonoBehaviour {
	
	private void OnPress(bool isDown){
		if(isDown){	
			PanelSwitcher.instance.ShowPanel("menu");			
			AdMobController.instance.ShowBanner();
		}					
	}	
}
