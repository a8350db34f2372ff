// Stand-in for the Etcetera Android plugin: prints the alerts and review prompts the device would show; an `alert BUTTON` input line presses a button of the alert showing.
using System;
using UnityEngine;

public static class EtceteraAndroid
{
	// The buttons of the alert showing now; null when none shows.
	private static string[] alertButtons;

	public static void showAlert(string title, string message, string positiveButton)
	{
		ShowAlert(title, message, new string[] { positiveButton });
	}

	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		ShowAlert(title, message, new string[] { positiveButton, negativeButton });
	}

	private static void ShowAlert(string title, string message, string[] buttons)
	{
		alertButtons = buttons;
		Host.AlertPressed = PressButton;
		Host.Print("[alert] " + title + ": " + message + " [" + string.Join("] [", buttons) + "]");
	}

	// A button that is not on the alert showing (or no alert) is not there to press: nothing happens.
	private static void PressButton(string button)
	{
		if(alertButtons == null || Array.IndexOf(alertButtons, button) < 0)
			return;

		alertButtons = null;
		Host.Print("[alert] pressed " + button);
		EtceteraAndroidManager.alertButtonClicked(button);
	}

	public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazonAppStore)
	{
		Host.Print("[review] ask for review after " + launchesUntilPrompt + " launches, " + hoursUntilFirstPrompt + " h, then every "
			+ hoursBetweenPrompts + " h: " + title + ": " + message);
	}

	public static void resetAskForReview()
	{
		Host.Print("[review] reset");
	}
}

public static class EtceteraAndroidManager
{
	public static event Action<string> alertButtonClickedEvent;

	internal static void alertButtonClicked(string button)
	{
		if(alertButtonClickedEvent != null)
			alertButtonClickedEvent(button);
	}
}
