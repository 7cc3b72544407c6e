// Stand-in for the local notification plugin's LocalNotification: keeps the notifications scheduled and counts the clears.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
    /// <summary>
    /// Notifications sent since the last ClearNotifications, in order.
    /// </summary>
    public static readonly List<Scheduled> Pending = new List<Scheduled>();

    public static int ClearCount { get; private set; }

    public static void ClearNotifications()
    {
        Pending.Clear();
        ClearCount++;
    }

    public static void SendNotification(TimeSpan delay, string title, string message, Color bgColor, bool sound, bool vibrate, bool lights, string smallIcon, string bigIcon, string channel)
    {
        // Only records the call in Pending; the plugin itself schedules a notification on the
        // device.
        Pending.Add(new Scheduled
        {
            Delay = delay,
            Title = title,
            Message = message,
            Color = bgColor,
            Sound = sound,
            Vibrate = vibrate,
            Lights = lights,
            SmallIcon = smallIcon,
            BigIcon = bigIcon,
            Channel = channel,
            SentAt = DateTime.Now
        });
    }

    public class Scheduled
    {
        public TimeSpan Delay;
        public string Title;
        public string Message;
        public Color Color;
        public bool Sound;
        public bool Vibrate;
        public bool Lights;
        public string SmallIcon;
        public string BigIcon;
        public string Channel;
        public DateTime SentAt;
    }
}
