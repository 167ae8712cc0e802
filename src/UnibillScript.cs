/*
 * Connects Unibill in-app purchasing to the game's saved progress. Start checks for the inventory
 * resource, hooks handlers onto the Unibiller events and initialises the biller. Buy starts a
 * purchase by product id, and each completed purchase reaches OnBuy. OnBuy grants that product's
 * rewards once and stores ownership as PlayerPrefs int 1 under the product id. The static ...Buyed
 * queries, modeBuyed and carBuyed read those flags back, so callers such as the car menu rely on
 * these id strings matching the inventory ids.
 */
using UnityEngine;
using Unibill.Demo;

[AddComponentMenu("Unibill/UnibillScript")]
public class UnibillScript : MonoBehaviour {
	
	
	
	private ComboBox box;
	
	private GUIContent[] comboBoxList;
	private GUIStyle listStyle;
	
	int selectedItemIndex = 0;
	PurchasableItem[] items;
	
	
	
	
	public Font font;
	public static bool test;
	/// <summary>
	/// Each id string is both a product id that Buy and OnBuy compare against and the PlayerPrefs
	/// key holding its owned flag.
	/// </summary>
	public static string sergeantMode="sergeant";
	public static string detectiveMode = "detective";
	public static string captainMode = "captain";
	
	public static string sergeantCar="sergeantcar";
	public static string detectiveCar = "detectivecar";
	public static string captainCar = "captaincar";
	public static string desert="desert";
	public static string country="country";
	public static string removeAds="remove_ads";

	
	void Start() {
		// Without the inventory resource the component disables its GameObject and returns before
		// subscribing, so no purchase events are handled.
		if (Resources.Load("unibillInventory.json")==null){
			Debug.LogError("You must define your purchasable inventory within the inventory editor!");
			this.gameObject.SetActive(false);
			return;
		}
		// listen for events
		Unibiller.onBillerReady += onBillerReady;
		Unibiller.onTransactionsRestored += onTransactionsRestored;
		Unibiller.onPurchaseCancelled += onCancelled;
		Unibiller.onPurchaseFailed += onFailed;
		Unibiller.onPurchaseCompleteEvent += onPurchased;
		
		// kick off the init process
		Unibiller.Initialise();
		// Read after Initialise, so it holds whatever the biller lists at that point.
		items = Unibiller.AllPurchasableItems;
	}	
	
	
	private void onBillerReady(UnibillState state) {
		Debug.Log("onBillerReady:" + state);
	}
	
	
	private void onTransactionsRestored (bool success) {
		Debug.Log("Transactions restored.");
	}
	
	private void onPurchased( PurchaseEvent e ) {
		Debug.Log("Purchase OK: " + e.PurchasedItem.Id);
		Debug.Log (string.Format("{0} has now been purchased {1} times.", e.PurchasedItem.name, Unibiller.GetPurchaseCount(e.PurchasedItem)));
		OnBuy(e.PurchasedItem.Id);
	}
	
	/// <summary>
	/// Returns at once if the id's flag is already 1, so a second completion for the same id grants
	/// nothing.
	/// </summary>
	public static void OnBuy(string id){
		
		if (PlayerPrefs.GetInt(id)==1) {

			return;

		}

		// The flag is written before any grant, so an id that matches no branch below is still
		// recorded as bought.
		PlayerPrefs.SetInt(id, 1);
		
		// Each mode bundle gives nitros, revives and cash, unlocks and selects car n through
		// "c_u"+n and "car", then unlocks a map. Sergeant gives 1/1/500 and car 1, detective
		// 2/3/1000 and car 2, captain 4/4/2000 and car 3.
		if (id == sergeantMode){
			BonusManager.addNitros(1);
			BonusManager.addRevives(1);
			BonusManager.addCash(500);
			PlayerPrefs.SetInt("c_u"+1,1);
			PlayerPrefs.SetInt("car",1);
			unlockMap();
		}
		if (id == detectiveMode){
			BonusManager.addNitros(2);
			BonusManager.addRevives(3);
			BonusManager.addCash(1000);
			PlayerPrefs.SetInt("c_u"+2,1);
			PlayerPrefs.SetInt("car",2);
			unlockMap();
		}
		if (id == captainMode){
			BonusManager.addNitros(4);
			BonusManager.addRevives(4);
			BonusManager.addCash(2000);
			PlayerPrefs.SetInt("c_u"+3,1);
			PlayerPrefs.SetInt("car",3);
			unlockMap();
		}
		if (id == removeAds){
			SingletonBehaviour<AdMobController>.instance.HideBanner();
		}
		

		
		
		// Car-only purchases unlock and select the car, with no bonuses and no map.
		if (id == sergeantCar){

			PlayerPrefs.SetInt("c_u"+1,1);
			PlayerPrefs.SetInt("car",1);
			
		}
		if (id == detectiveCar){

			PlayerPrefs.SetInt("c_u"+2,1);
			PlayerPrefs.SetInt("car",2);
			
		}
		if (id == captainCar){

			PlayerPrefs.SetInt("c_u"+3,1);
			PlayerPrefs.SetInt("car",3);			
		}
		
		
		
	}
	
	/// <summary>
	/// The first call unlocks desert, and any later call unlocks country. For example, buying
	/// sergeant and then detective sets desert and then country.
	/// </summary>
	public static void unlockMap(){
		if (desertBuyed()){
			PlayerPrefs.SetInt(country, 1);
		}else{
			PlayerPrefs.SetInt(desert,1);
			
		}
	}
	
	
	
	/// <summary>
	/// Scans every item and starts a purchase for each one whose Id equals p; an unknown id does
	/// nothing. The result arrives later through the Unibiller events.
	/// </summary>
	public static void Buy(string p){

		
		
		foreach (PurchasableItem pp in Unibiller.AllPurchasableItems){
			
			
			
			
			
			if (pp.Id == p){
				
				
				print("buy " + pp.Id + " now");
				Unibiller.initiatePurchase(pp);
				
				
			}
			
			
		}
		
		
	}
	
	/// <summary>
	/// A key that was never set reads as 0, so this returns false.
	/// </summary>
	public static bool sergeantModeBuyed(){
		
		
		return PlayerPrefs.GetInt(sergeantMode)==1;
		
	}
	
	public static bool detectiveModeBuyed(){
		
		
		return  PlayerPrefs.GetInt(detectiveMode)==1;
	}
	
	public static bool captainModeBuyed(){
		
		
		return   PlayerPrefs.GetInt(captainMode)==1;
		
		
	}
	
	public static bool sergeantCarBuyed(){
		
		
		return  PlayerPrefs.GetInt(sergeantCar)==1;
		
	}
	
	/// <summary>
	/// Mode 0 is always owned, modes 1 to 3 map to the three tiers, and any other value is false.
	/// For example, modeBuyed(2) returns detectiveModeBuyed().
	/// </summary>
	public static bool modeBuyed(int mode){
		
		if (mode==0)
			return  true;
		if (mode==1)
			return  sergeantModeBuyed ();
		if (mode==2)
			return  detectiveModeBuyed ();
		if (mode==3)
			return  captainModeBuyed ();
		
		
		return false;
	}
	
	/// <summary>
	/// Reads only the car product flags, not the "c_u" keys, so a car unlocked by a mode bundle or
	/// by "tg" does not count here.
	/// </summary>
	public static bool carBuyed(int car){
		
		if (car==0)
			return  true;
		if (car==1)
			return  sergeantCarBuyed ();
		if (car==2)
			return  detectiveCarBuyed ();
		if (car==3)
			return  captainCarBuyed ();
		
		
		return false;
	}
	
	public static bool detectiveCarBuyed(){
		
		
		return   PlayerPrefs.GetInt(detectiveCar)==1;
		
	}
	public static bool captainCarBuyed(){
		
		
		return   PlayerPrefs.GetInt(captainCar)==1;
		
		
	}
	
	public static bool desertBuyed(){
		
		
		return PlayerPrefs.GetInt(desert)==1;
		
	}
	public static bool countryBuyed(){
		
		
		return  PlayerPrefs.GetInt(country)==1;
		
	}
	
	public static bool removeAdsBuyed(){
		
		
		return PlayerPrefs.GetInt(removeAds)==1;
		
	}
	

	
	/// <summary>
	/// The outcome comes back through onTransactionsRestored, which only logs it.
	/// </summary>
	public void Restore(){
		Debug.Log ("Restore Purchases");
		Unibiller.restoreTransactions();

	}
	
	/// <summary>
	/// Cancelled and failed purchases only log, and no flag is written.
	/// </summary>
	private void onCancelled( PurchasableItem item ) {
		Debug.Log("Purchase cancelled: " + item.Id);
	}
	
	private void onFailed( PurchasableItem item) {
		Debug.Log("Purchase failed: " + item.Id);
	}
}
