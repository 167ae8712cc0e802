/*
 * Holds the crash ragdoll's injury list and connects it to the crash camera. injurePlayerInCrash
 * fills the list once, picking more random injuries the higher GameManager's speedMultiplier is.
 * injurePlayer adds one entry prefixed "+ NEW ". bonesCounter later reads the list and empties it.
 * setDudesCamera and exitDudesCamera raise or lower the "CrashCamera" depth and aim its
 * CameraOrbit at the rig's hips.
 */
using UnityEngine;
using System.Collections.Generic;

public class ragdolldude : MonoBehaviour {

	Camera cam;

	public static ragdolldude instance;

	bool stop=false;

    /// <summary>
    /// Once true, later calls to injurePlayerInCrash do nothing.
    /// </summary>
    public bool onTheRoad = false;

    void Awake()
    {
       
            instance = null;


            instance = this;

    }

    public List<string> injuriesList = new List<string>();

    #region tata zbior kontuzje
    /// <summary>
    /// bonesCounter parses the number before "pts" in each entry, so new entries must keep that
    /// form.
    /// </summary>
    static string[] injuries = { "broken leg  +15 pts","broken knee  +10 pts","dislocated ankle   +10 pts",
        "broken foot  +10 pts", 
                               "Open leg fracture   +20 pts", 
    "Twisted ankel  +10 pts", "Broken pelvis   +15 pts",
    "broken rib  +10 pts", "6 broken ribs  +15 pts", "Fractured Rib Cage  +15 pts", "Broken Spinal  +15 pts",
    "Cracked Skull  +15 pts", "Neck injury  +15 pts", "Broken nose  +10 pts", "Broken teeth  +10 pts",
    "Fractured Jaw  +15 pts", "Broken left arm   +15 pts", "broken right  arm  +15 pts", "Broken lower back  +15 pts", "broken upper back  +15 pts", 
    "Fractured left and right clavicle  +20 pts"};
    #endregion
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (cam!=null){


		}
		
	}

	void FixedUpdate()
	{

		
		if (stop){
			
			return;
			
		}
		

		
		
		
		
	}


	public void setDudesCamera(){

		foreach (Camera c in Camera.allCameras){


			if (c.name=="CrashCamera"){

			
				// Unity draws higher-depth cameras later, so depth 1 puts this view on top;
				// exitDudesCamera's -2 lets other cameras draw over it.
				c.depth = 1;
				// If "metarig" or "hips" is missing, FindChild returns null and the .transform
				// access throws.
				c.GetComponent<CameraOrbit>().target = gameObject.transform.FindChild("metarig").transform.FindChild("hips").transform;	

			}
		}


	}




	public void exitDudesCamera(){

		foreach (Camera c in Camera.allCameras){
			
			
			if (c.name=="CrashCamera"){
				
				
				c.depth = -2;
				c.GetComponent<CameraOrbit>().target = gameObject.transform.FindChild("metarig").transform.FindChild("hips").transform;	
				
			}
		}



	}

	public static void injurePlayerInCrash(){

		if (instance == null) return;

        if (!instance.onTheRoad)
        {
            instance.onTheRoad = true;
            
            float speedValue = GameManager.instance.speedMultiplier;
            // Below 0.4 gives 6 injuries, below 1 gives 9, below 2 gives 12 and up to 3 gives 15;
            // above 3 gives none, but the flag is still set. For example, 1.5 gives 12.
            if (speedValue < 0.4)
                instance.injure(6);
            else if (speedValue < 1)
                instance.injure(9);
            else if (speedValue < 2)
                instance.injure(12);
            else if (speedValue <= 3)
                instance.injure(15);
		
			

		}
}
		


	/// <summary>
	/// Redraws until the injury is absent both plain and with the "+ NEW " prefix. The prefixed
	/// string still parses, because the number still comes just before "pts".
	/// </summary>
	public static void injurePlayer(){
		if (instance == null) return;
			while (true) {

				
				
				string j = injuries[Random.Range(0, injuries.Length)];
				
				if (!instance.injuriesList.Contains(j) && !instance.injuriesList.Contains("+ NEW "+j)){
					
					instance.injuriesList.Add("+ NEW "+j);
					break;
					
				}
				

			}
		


	}
	
	/// <summary>
	/// Adds count distinct entries from the 21-entry pool, redrawing until one is not already in
	/// the list. Only plain entries are checked, not "+ NEW " ones.
	/// </summary>
	public void injure(int count){

		for (int c =0; c<count;c++){
			

				
			while (true) {
				
				
				
				
				string j = injuries[Random.Range(0, injuries.Length)];
                if (instance.injuriesList.Contains(j))
                {
                    j = injuries[Random.Range(0, injuries.Length)];
                }

				if (!instance.injuriesList.Contains(j)){
			
                    instance.injuriesList.Add(j);
                    break;
					
				}
				
				
			}
				
			

		}
	}
}
