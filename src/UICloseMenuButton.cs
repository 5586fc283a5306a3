/*
 * Closes its menu on click and raises the static CloseUIButtonClick event, except for the settings
 * menu, which closes without raising it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICloseMenuButton : UIButton
{
    public static event System.Action CloseUIButtonClick;
   
    protected override void OnUIButtonClick()
    {
        connectedUI.CloseMenu();
        if (connectedUI is UISettingsMenu) { Debug.Log("1"); return; }
        CloseUIButtonClick?.Invoke();
    }
}
