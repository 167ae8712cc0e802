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
				// The wheel button erases every saved preference, including coins and upgrades,
				// which leaves "steering" at 0.
				PlayerPrefs.DeleteAll();
			}
			PanelMenu.instance.UpdateButtons();
		}
	}	
}
