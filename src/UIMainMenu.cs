/*
 * Runs the main menu. New game clears the InputManager pause and menu flags and closes the menu.
 * Settings opens the settings panel and hides the three main buttons, and RestartButtons shows
 * them again. Quit calls Application.Quit, which does nothing inside the Unity editor.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMainMenu : UIObjectMenu
{
    [SerializeField] private UIButton newGame;
    [SerializeField] private UIButton setting;
    [SerializeField] private UIButton quit;
    [SerializeField] private UISettingsMenu settingsMenu;

    /// <summary>
    /// This shows the three main buttons again after the settings button hid them.
    /// </summary>
    public void RestartButtons()
    { 
        newGame.gameObject.SetActive(true);
        setting.gameObject.SetActive(true);
        quit.gameObject.SetActive(true);
    }

    public override void ButtonProcessing(UIButton button)
    {
        if(button == newGame)
        {
            // These flags are cleared so that gameplay input works again once the menu closes.
            InputManager.isPause = false;
            InputManager.newGame = false;
            InputManager.isMenuIsOpen = false;
            InputManager.isPointerOverUI = false;
            CloseMenu();
        }
        if(button == setting)
        {
            // The main buttons are hidden while settings is open, so they cannot be pressed
            // through the settings panel.
            settingsMenu.gameObject.SetActive(true);
            newGame.gameObject.SetActive(false);
            setting.gameObject.SetActive(false);
            quit.gameObject.SetActive(false);
        }
        if(button == quit)
        {
            Application.Quit();
        }
    }
}
