/*
 * Settings panel whose sliders feed the timer, the evil one and the cargo rocket. Each frame
 * Update copies slider values into their labels, and closing the menu pushes the values out
 * through SaveSettings, restores the main menu buttons and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISettingsMenu:UIObjectMenu
{
	[SerializeField] private Text daysNom;
	[SerializeField] private Text dayTimeNom;
	[SerializeField] private Text nigtTimeNom;
	[SerializeField] private Text helpsNom;
	[SerializeField] private Text resNom;
	[SerializeField] private Text soundNom;
	
	[SerializeField] private Slider daysSli;
	[SerializeField] private Slider dayTimeSli;
	[SerializeField] private Slider nigtTimeSli;
	[SerializeField] private Slider helpsSli;
	[SerializeField] private Slider resSli;
	[SerializeField] private Slider soundSli;

	[SerializeField] private GlobalTimer timer;
	[SerializeField] private EvilOne evil;
	[SerializeField] private CargoRocket rocket;
	[SerializeField] private UIMainMenu mainMenu;

	private void SaveSettings()
	{
		// Days, helps and resources are cast to int, which truncates, so 2.9 becomes 2; day and
		// night times pass as floats.
		timer.ChangeSettings(dayTimeSli.value,nigtTimeSli.value,(int)daysSli.value);
		evil.SetSettings((int)(helpsSli.value));
		rocket.SetSettings((int)(resSli.value));
	}
	
	public override void CloseMenu()
	{
		SaveSettings();
		mainMenu.RestartButtons();
		gameObject.SetActive(false);
	}

	private void Update()
	{
		daysNom.text = daysSli.value.ToString();
		dayTimeNom.text = dayTimeSli.value.ToString();
		nigtTimeNom.text = nigtTimeSli.value.ToString();
		helpsNom.text = helpsSli.value.ToString();
		resNom.text = resSli.value.ToString();
	}
	
	
}
