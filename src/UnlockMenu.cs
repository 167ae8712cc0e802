/*
 * Per-car button. In unlock mode it starts a purchase through UnibillScript for cars 1 to 3.
 * Otherwise it stores the car as the "car" preference that GameManager reads, then opens the start
 * panel.
 */
using UnityEngine;

public class UnlockMenu : MonoBehaviour
{
	public int currentCar;
	public bool isUnlockButton;

	public int Nitros;
	public int Revives;
	public int Cash;

	void Update(){
		if(isUnlockButton){
		}
	}

	void OnPress(bool isDown)
	{
		if(isDown){
			if(isUnlockButton){
				if(currentCar==1){
					UnibillScript.Buy(UnibillScript.sergeantMode);
				}
				if(currentCar==2){
					UnibillScript.Buy(UnibillScript.detectiveMode);
				}
				if(currentCar==3){
					UnibillScript.Buy(UnibillScript.captainMode);
				}
			}
			else{
				onSelectCar();
			}
		}
	}

	private void onSelectCar()
	{
		PlayerPrefs.SetInt("car",currentCar);
		PanelSwitcher.instance.ShowPanel(5);
	}


	private void onUnlockCar()
	{
		// Marks the car unlocked under "c_u" plus its index before selecting it.
		PlayerPrefs.SetInt("c_u"+currentCar.ToString(),1);
		onSelectCar();
	}
}
