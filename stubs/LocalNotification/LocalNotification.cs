// Stand-in for the local notification plugin's LocalNotification: nothing is scheduled on this host.
using System;
using UnityEngine;

public static class LocalNotification
{
    public static void ClearNotifications()
    {
    }

    public static void SendNotification(TimeSpan delay, string title, string message, Color bgColor, bool sound, bool vibrate, bool lights, string smallIcon, string bigIcon, string channel)
    {
    }
}
