// Stand-in for Prime31's Etcetera plug-in for Android (native alerts, review prompt, progress dialog, e-mail composer).
// Nothing is shown: an alert is printed and stays open until the host presses one of its buttons.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class EtceteraAndroid
{
    public class Alert
    {
        public string Title, Message;
        public string[] Buttons;
    }

    public class Mail
    {
        public string To, Subject, Body;
        public bool IsHTML;
    }

    // Every alert shown, in order; the ones still open (newest last); every e-mail composed.
    public static List<Alert> Alerts = new List<Alert>();
    public static List<Alert> OpenAlerts = new List<Alert>();
    public static List<Mail> Mails = new List<Mail>();
    public static int ProgressDialogHides;

    public static void showAlert(string title, string message, string positiveButton)
    {
        Show(title, message, positiveButton);
    }

    public static void showAlert(string title, string message, string positiveButton, string negativeButton)
    {
        Show(title, message, positiveButton, negativeButton);
    }

    public static void askForReviewNow(string title, string message, bool isAmazonAppStore)
    {
        Show(title, message, "OK", "Cancel");
    }

    public static void hideProgressDialog()
    {
        ProgressDialogHides++;
    }

    public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
    {
        Mails.Add(new Mail { To = toAddress, Subject = subject, Body = text, IsHTML = isHTML });
        Debug.Log("[e-mail] to '" + toAddress + "', subject '" + subject + "': " + text);
    }

    static void Show(string title, string message, params string[] buttons)
    {
        Alert alert = new Alert { Title = title, Message = message, Buttons = buttons };
        Alerts.Add(alert);
        OpenAlerts.Add(alert);
        Debug.Log("[alert] " + title + ": " + message + " [" + string.Join("] [", buttons) + "]");
    }

    // The player presses a button (its text, case and a trailing '!' aside) on the newest open alert that has it:
    // the alert closes and the button's text goes to alertButtonClickedEvent. False when no open alert has it.
    public static bool HostPressAlertButton(string button)
    {
        for (int i = OpenAlerts.Count - 1; i >= 0; i--)
            foreach (string b in OpenAlerts[i].Buttons)
                if (string.Equals(b.TrimEnd('!'), button.TrimEnd('!'), StringComparison.OrdinalIgnoreCase))
                {
                    OpenAlerts.RemoveAt(i);
                    EtceteraAndroidManager.alertButtonClickedEvent?.Invoke(b);
                    return true;
                }
        return false;
    }
}

public static class EtceteraAndroidManager
{
    public static Action<string> alertButtonClickedEvent;
}
