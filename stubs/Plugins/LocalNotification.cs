// Stands in for the Android local-notifications plug-in (class LocalNotification): it prints what it is sent.
using System;
using UnityEngine;

public static class LocalNotification
{
    public enum NotificationExecuteMode { Inexact, Exact, ExactAndAllowWhileIdle }

    // delay is in seconds from now.
    public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor, bool sound = true,
        bool vibrate = true, bool lights = true, string bigIcon = "", NotificationExecuteMode executeMode = NotificationExecuteMode.Inexact)
    {
        Console.Out.WriteLine("LocalNotification.SendNotification id=" + id + " delay=" + delay + " title=" + title + " message=" + message);
    }

    public static void CancelNotification(int id)
    {
        Console.Out.WriteLine("LocalNotification.CancelNotification id=" + id);
    }
}
