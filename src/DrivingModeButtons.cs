/*
 * Stores the chosen steering mode in the "steering" pref (accel is 0, touch is 1), then asks the
 * menu panel to refresh its buttons.
 */
using UnityEngine;

public class DrivingModeButtons : MonoBehaviour {
	public DrivingMode drivingMode;
	
	public enum DrivingMode{
		touch, wheel, accel
	}
	
	private void OnPress(bool isDown){
		if(isDown){
			
			
			if(drivingMode == DrivingMode.accel){
				PlayerPrefs.SetInt("steering",0);
			}else if(drivingMode == DrivingMode.touch){
				PlayerPrefs.SetInt("steering",1);
			}else{
				// The wheel button chooses steering mode 2.
				PlayerPrefs.SetInt("steering",2);
			}
			PanelMenu.instance.UpdateButtons();
		}
	}	
}
