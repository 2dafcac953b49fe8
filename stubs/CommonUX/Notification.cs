// Stand-in for the outside notification controls library that MVCalculations uses
// (assembly and namespace as its XAML and usings name them). Written from the callers' use:
// Notification with the members called, and the NotificationArea element the XAML places,
// which shows each notification as a banner until its timeout or a button closes it.

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace ABB.CommonUX.Controls.Notification
{
    public enum NotificationType
    {
        Notification,
        Confirmation
    }

    public enum NotificationSeverity
    {
        Error,
        Warning,
        Success,
        Informational
    }

    /// <summary>
    /// A message shown in the most recently created NotificationArea. TimeOut is in milliseconds.
    /// </summary>
    public class Notification
    {
        public int TimeOut { get; set; }

        public string Message { get; set; }

        public NotificationType Type { get; set; }

        public NotificationSeverity Severity { get; set; }

        public Tuple<string, Action> PrimaryButton { get; set; }

        public Tuple<string, Action>[] SecondaryButtons { get; set; }

        public void Show()
        {
            NotificationArea area = NotificationArea.Current;
            if (area == null)
            {
                throw new InvalidOperationException("No NotificationArea to show the notification in.");
            }
            area.Dispatcher.Invoke((Action)(() => area.Add(this)));
        }
    }

    /// <summary>
    /// The panel the notifications appear in, newest on top. Show() finds it statically: the last
    /// area constructed is the current one.
    /// </summary>
    public class NotificationArea : StackPanel
    {
        private static readonly Dictionary<NotificationSeverity, Brush> _Colors = new Dictionary<NotificationSeverity, Brush>
        {
            { NotificationSeverity.Error, Brushes.IndianRed },
            { NotificationSeverity.Warning, Brushes.Orange },
            { NotificationSeverity.Success, Brushes.LightGreen },
            { NotificationSeverity.Informational, Brushes.LightBlue }
        };

        public NotificationArea()
        {
            Current = this;
        }

        internal static NotificationArea Current { get; private set; }

        internal void Add(Notification notification)
        {
            DockPanel banner = new DockPanel { Background = _Colors[notification.Severity], Margin = new Thickness(2) };
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal };
            DockPanel.SetDock(buttons, Dock.Right);
            banner.Children.Add(buttons);
            banner.Children.Add(new TextBlock { Text = notification.Message, Margin = new Thickness(5), TextWrapping = TextWrapping.Wrap });

            List<Tuple<string, Action>> actions = new List<Tuple<string, Action>>();
            if (notification.PrimaryButton != null)
            {
                actions.Add(notification.PrimaryButton);
            }
            if (notification.SecondaryButtons != null)
            {
                actions.AddRange(notification.SecondaryButtons);
            }
            foreach (Tuple<string, Action> action in actions)
            {
                Tuple<string, Action> pressed = action;
                Button button = new Button { Content = pressed.Item1, Margin = new Thickness(2) };
                button.Click += (s, e) =>
                {
                    Children.Remove(banner);
                    if (pressed.Item2 != null)
                    {
                        pressed.Item2();
                    }
                };
                buttons.Children.Add(button);
            }
            Children.Insert(0, banner);

            if (notification.TimeOut > 0 && notification.TimeOut < int.MaxValue)
            {
                DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(notification.TimeOut) };
                timer.Tick += (s, e) =>
                {
                    timer.Stop();
                    Children.Remove(banner);
                };
                timer.Start();
            }
        }
    }
}
