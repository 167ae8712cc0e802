/*
 * Opens the "upgrade" panel, index 6, when pressed.
 */
using UnityEngine;

public class UpgradeCarButton : MonoBehaviour
{
    void OnPress(bool isDown)
    {
        if(isDown)
        {
			PanelSwitcher.instance.ShowPanel("upgrade");
        }
    }

}
