/*
 * Shows the crash injuries as floating labels and adds their points to the game score. drawBones
 * sums every injury into bonesScore, then starts showBone. Every 0.2 s, showBone takes the first
 * injury off ragdolldude's list, spawns a label, adds its points through GameManager and
 * reschedules itself. Once the list is empty it spawns the total label every 0.4 s. Points are
 * parsed from the number just before "pts" in each string.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class bonesCounter : MonoBehaviour 
{
	public Transform prefab;

	private float scrollAmount;
	
    /// <summary>
    /// drawBones assigns ragdolldude's list itself, not a copy, so removals made in showBone also
    /// show here.
    /// </summary>
    static List<string> injuries;
	
	/// <summary>
	/// Lets the sum sound play only on the first empty-list pass, even though the total label keeps
	/// respawning.
	/// </summary>
	private bool bonesCounted = false;
	
	public static int bonesScore;

    public static bonesCounter instance = null;


    // Use this for initialization
    void Start()
    {
        // drawBones uses instance, so it needs Start to have run first.
        instance = null;


        instance = this;
        injuries = new List<string>();
    }

	
	// Update is called once per frame
	void Update () 
	{
	}
	
	
	
	public static void drawBones(){
		
		injuries = ragdolldude.instance.injuriesList;
        // The total must be computed before showBone starts removing entries, or the removed ones
        // would be missed.
        getBonesTotalScore();
        instance.StartCoroutine(instance.showBone(0.2f));
	}
	
	public IEnumerator showBone(float time)
	{
		
		 
		yield return new WaitForSeconds(time);
		
		
		// If the ragdoll is gone, nothing is rescheduled and the chain stops.
		if (ragdolldude.instance != null)
		{
            if (ragdolldude.instance.injuriesList.Count>0){
            string boneName = ragdolldude.instance.injuriesList[0];

            GameObject letter = NGUITools.AddChild(gameObject, prefab.gameObject);
            letter.GetComponent<UILabel>().color = Color.white * 0.15f;
            letter.transform.localScale *= 0.4f;
            letter.GetComponent<UILabel>().text = boneName;
            letter.GetComponent<TimeText>().GoUp();
            ragdolldude.instance.injuriesList.RemoveAt(0);

            // Matches digits followed by optional spaces and "pts". In "6 broken ribs  +15 pts"
            // the 6 is not followed by pts, so the value is 15.
            string valueString = System.Text.RegularExpressions.Regex.Match(boneName, @"\d+(?= *pts)").Value;
            int value = int.Parse(valueString);
            GameManager.instance.AddScore(value);

            SingletonBehaviour<SoundManager>.instance.PlayBonesCountSound();
            }else
            {
            GameObject letter = NGUITools.AddChild(gameObject, prefab.gameObject);
            letter.GetComponent<UILabel>().color = Color.red;
            letter.transform.localScale *= 0.5f;
            letter.GetComponent<UILabel>().text = "Your injuries earned you " + bonesScore + " Extra points";
            letter.transform.localRotation = Quaternion.Euler(Vector3.forward * 5.0f);
            if (!bonesCounted)
            {
                SingletonBehaviour<SoundManager>.instance.PlayBonesSumSound();
                bonesCounted = true;
            }
            }

            // The next call comes after 0.2 s while entries remain and 0.4 s after that. It keeps
            // repeating as long as the ragdoll exists.
            if (ragdolldude.instance.injuriesList.Count > 0)
            {
                instance.StartCoroutine(instance.showBone(0.2f));
            }else    
            {
                instance.StartCoroutine(instance.showBone(0.4f));
            }
			
		}
	}
	
	
	/// <summary>
	/// Spawns a "+15" label beside the HUD time that moves to the right.
	/// </summary>
	private void drawBonus() {
		GameObject bonus = NGUITools.AddChild(SingletonBehaviour<HUD>.instance.time.gameObject, prefab.gameObject);
		bonus.GetComponent<UILabel>().color = Color.red*0.15f;
		bonus.transform.localPosition += Vector3.left*50;
		bonus.transform.localScale *= 0.4f;
		bonus.GetComponent<UILabel>().text = "+"+15;
		bonus.GetComponent<TimeText>().GoRight();
	}
	
	/// <summary>
	/// Resets and sums every entry. For example, "broken leg  +15 pts" and "Broken nose  +10 pts"
	/// give 25.
	/// </summary>
	public static void getBonesTotalScore(){
		bonesScore=0;
		foreach(string s in ragdolldude.instance.injuriesList){
			string valueString = System.Text.RegularExpressions.Regex.Match(s, @"\d+(?= *pts)").Value;
			int value = int.Parse(valueString);
			bonesScore+=value;
		}
		
		
	}
}
