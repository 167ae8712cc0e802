/*
 * Shows one UI panel at a time and maps panel names to indices in panels. On scene start it opens
 * the menu or the game-over panel, depending on GameManager.gameEnded. It also drives AdMob: a
 * banner on the menu and start panels, none on panel 7, and a full ad on every third repeat of the
 * menu or game-over panel.
 */
using UnityEngine;

public class PanelSwitcher : SingletonBehaviour<PanelSwitcher>
{
	public GameObject[] panels;
	public GameObject noCashPanel;
	public GameObject bottomPanel;

	/// <summary>
	/// Static, so the counts survive the scene reloads between runs.
	/// </summary>
	static int gameOverCount = 0,menuOpenCount = 0;

	void Start()
	{
		if(!GameManager.gameEnded){
			ShowPanel("menu");
		}else{
			ShowPanel("gameover");
		}
	}

	public void ShowPanel(int n)
	{
		if(n==7){
			AdMobController.instance.HideBanner ();
		}
		if(n==5){
			AdMobController.instance.ShowBanner ();
		}
		for (int i = 0; i < panels.Length; i ++){
			panels[i].SetActive(i == n);
		}

		noCashPanel.SetActive(false);
	}

	public void ShowPanel(string name)
	{
		if(name=="cash"){
			ShowPanel(0);
		}

		else if(name=="free"){
			ShowPanel(1);
		}

		else if(name=="gameover"){
			// The ad shows when the count is 3, 6 and so on, which is the fourth, seventh and
			// later openings; names not listed below do nothing.
			if (gameOverCount%3==0 && gameOverCount!=0) {
				AdMobController.instance.ShowAd();
			}
			gameOverCount++;
			ShowPanel(2);
		}

		else if(name=="menu"){
			Debug.Log ("SHOW BANNER");
			if (menuOpenCount%3==0 && menuOpenCount!=0) {
				AdMobController.instance.ShowAd();
			}
			menuOpenCount++;
			AdMobController.instance.ShowBanner();
			ShowPanel(3);
		}
		else if(name=="powerup"){
			ShowPanel(4);
		}
		else if(name=="start"){
			ShowPanel(5);
			AdMobController.instance.ShowBanner();
		}

		else if(name=="upgrade"){
			ShowPanel(6);
		}

		else if(name=="roads"){
			ShowPanel(9);
		}
	}
}
