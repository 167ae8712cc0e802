using UnityEngine;

public class PanelCash : SingletonBehaviour<PanelCash> {

	public UILabel nukes;
	public UILabel nitros;
	public UILabel score;	
	
	private void OnEnable(){
		nukes.text = PlayerPrefs.GetInt("nu",0).ToString();
		nitros.text = PlayerPrefs.GetInt("ni",0).ToString();
		score.text = PlayerPrefs.GetInt("tg",0).ToString();
	}
	
	public void UpdateStats(){
		// Refreshes by reading the saved counts again, the same as when the panel opens.
		this.OnEnable();
	}
}
