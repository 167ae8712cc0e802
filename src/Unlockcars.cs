/*
 * Runs the car-selection panel: stat bars for currentCar and a choice between an unlock button and
 * a select button. ChangeCar passes the index to both buttons' UnlockMenu and sets the target stat
 * values. If the car is owned, it also stores it as "car" and shows the select button. Update
 * eases the bars toward the targets each frame and swaps the buttons when the matching mode
 * purchase appears. UnlockCar spends the "tg" balance to mark a car owned.
 */
using UnityEngine;


public class Unlockcars : MonoBehaviour {
	
	public UISprite  braking;
	
	public UISprite  handling;
	public UISprite  speed;
	public UISprite  brakingU;
	
	public UISprite  handlingU;
	public UISprite  speedU;
		
	/// <summary>
	/// Target fill values that Update eases the bars toward; only UpdateStats sets them.
	/// </summary>
	private float speed_;
	private float handling_;
	private float braking_;
	public GameObject unlockButton;
	public GameObject selectButton;
	
	public int currentCar = 0;
	
	
	/// <summary>
	/// Price in the "tg" balance that UnlockCar checks and deducts.
	/// </summary>
	public int carPrize=0;
	
	/// <summary>
	/// Reapplies the current car so the panel shows changes made while it was hidden.
	/// </summary>
	void OnEnable(){
		
		
		ChangeCar (currentCar);
	}
	public void UnlockCar ()
	{
		
		// For example, with "tg" 1200, carPrize 1000 and currentCar 2, "tg" becomes 200 and "c_u2"
		// is set to 1. When the balance is short, only noCashPanel is shown.
		if (PlayerPrefs.GetInt("tg",0)>=carPrize) {
			
			PlayerPrefs.SetInt ("tg", PlayerPrefs.GetInt ("tg", 0) - carPrize);
			PlayerPrefs.SetInt("c_u"+currentCar.ToString(),1);
			// ChangeCar now finds the "c_u" flag, shows the select button and writes "car".
			// OnEnable then runs ChangeCar again with the same index.
			ChangeCar (currentCar);
			OnEnable();
			
		} else 
		{
			SingletonBehaviour<PanelSwitcher>.instance.noCashPanel.SetActive(true);

		}
	}
	

	
	
	public void ChangeCar (int n)
	{
		currentCar = n;
		// The unlock and select buttons act on the car shown.
		unlockButton.GetComponent<UnlockMenu>().currentCar = selectButton.GetComponent<UnlockMenu>().currentCar = n;
		UpdateStats ();
		
		
		// Car n is owned once mode n is bought or the car is paid for with coins ("c_u" + n).
		// Car 0 always is, and selecting it writes "car".
		if (UnibillScript.modeBuyed(currentCar) || PlayerPrefs.GetInt("c_u" + currentCar) == 1) {
			PlayerPrefs.SetInt("car",currentCar);
			unlockButton.SetActive (false);
			selectButton.SetActive (true);
		} else 
		{
			unlockButton.SetActive (true);
			selectButton.SetActive (false);
			
			
			
		}
		
	}
	
	void Update ()
	{
		
		// The lerp factor is deltaTime*10, so at 60 fps each frame closes about a sixth of the
		// gap. At or below 10 fps the factor is clamped to 1 and the bar snaps to its target.
		speed.fillAmount = Mathf.Lerp (speed.fillAmount, speed_, Time.deltaTime * 10);
		handling.fillAmount = Mathf.Lerp (handling.fillAmount, handling_, Time.deltaTime * 10);
		braking.fillAmount = Mathf.Lerp (braking.fillAmount, braking_, Time.deltaTime * 10);
		// ChangeCar runs only on enable or car change, so these checks pick up a mode purchase
		// that completes while the panel is open.
		if (currentCar==1 && UnibillScript.sergeantModeBuyed ()) {
		
			unlockButton.SetActive (false);
			selectButton.SetActive (true);
		
		}
		if (currentCar==2 && UnibillScript.detectiveModeBuyed ()) {
		
			unlockButton.SetActive (false);
			selectButton.SetActive (true);
		
		}
		if (currentCar==3 && UnibillScript.captainModeBuyed ()) {
		
			unlockButton.SetActive (false);
			selectButton.SetActive (true);
		
		}
		
		
		
	}
	
	
	/// <summary>
	/// Bars restart at 0.1 so they visibly grow. Each U bar shows the base value plus 0.2, and each
	/// upgrade level in "c_us", "c_uh" or "c_ub"+n then adds 0.05 to the target. For example, car 1
	/// with "c_us1" = 2 gets speed_ 0.6 and speedU 0.7. Indices outside 0 to 3 keep the previous
	/// targets.
	/// </summary>
	void UpdateStats ()
	{
		speed.fillAmount = 0.1f;
		handling.fillAmount = 0.1f;
		braking.fillAmount = 0.1f;
		if (currentCar == 0)
		{
			speed_ = 0.3f;
			
			
			handling_ = 0.25f;
			
			
			braking_ = 0.4f;
		}
		else if (currentCar == 1)
		{
			speed_ = 0.5f;
			
			handling_ = 0.43f;
			
			braking_ = 0.52f;
		}
		else if (currentCar == 2)
		{
			speed_ = 0.7f;
			handling_ = 0.61f;
			braking_ = 0.70f;
		}
		else if (currentCar == 3)
		{
			speed_ = 0.8f;
			handling_ = 0.75f;
			braking_ = 0.8f;
		}
		
		speedU.fillAmount = speed_ + 0.2f;
		handlingU.fillAmount = handling_ + 0.2f;
		brakingU.fillAmount = braking_ + 0.2f;
		
		
		speed_ += 0.05f * PlayerPrefs.GetInt ("c_us" + currentCar, 0);
		handling_ += 0.05f * PlayerPrefs.GetInt ("c_uh" + currentCar, 0);
		braking_ += 0.05f * PlayerPrefs.GetInt ("c_ub" + currentCar, 0);
	}
}
