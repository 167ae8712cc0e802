/*
 * Opens panel 7 on press, which PanelSwitcher shows with the banner hidden.
 */
using UnityEngine;

public class StartButton : MonoBehaviour
{
	void OnPress(bool isDown)
	{
		if(isDown)
		{
			PanelSwitcher.instance.ShowPanel(7);
		}
	}

}
