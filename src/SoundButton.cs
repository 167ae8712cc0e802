/*
 * Toggles the "sound" preference, which defaults to on, and sets every UIPlaySound under the same
 * root to volume 1 or 0 to match. It then refreshes the menu buttons and the music.
 */
using UnityEngine;

public class SoundButton : MonoBehaviour {
	private UIPlaySound[] uiPlaySounds;

	void OnEnable(){
		// Includes inactive objects and is cached here for OnPress.
		uiPlaySounds  = transform.root.GetComponentsInChildren<UIPlaySound>(true);
		if(PlayerPrefs.GetInt("sound",1)==1){
			foreach (UIPlaySound p in uiPlaySounds){
				p.volume = 1f;
			}
		}
		else{
			foreach (UIPlaySound p in uiPlaySounds){
				p.volume = 0f;
			}
		}
		PanelMenu.instance.UpdateButtons ();
		
		MusicManager.instance.Refresh();
	}

	void OnPress(bool isDown)
	{
		if(isDown){
			if(PlayerPrefs.GetInt("sound",1)==1){
				PlayerPrefs.SetInt("sound",0);
				foreach (UIPlaySound p in uiPlaySounds){
					p.volume = 0f;
				}
			}
			else if(PlayerPrefs.GetInt("sound",1)==0){
				PlayerPrefs.SetInt("sound",1);
				foreach (UIPlaySound p in uiPlaySounds){
					p.volume = 1f;
				}
			}
			PanelMenu.instance.UpdateButtons();
			
			
			MusicManager.instance.Refresh();
		}
	}
}
