using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Ralrarex.Visuals.Utils;

namespace Ralrarex.Visuals.Toast
{
    /// <summary>
    /// A borderless, half-transparent window with a running progress bar laid over the given screen
    /// area. It runs on its own UI thread, so it keeps moving while the main thread is busy; shutting
    /// down its Dispatcher closes it.
    /// </summary>
    public class BusyWindow : Window
    {
        private BusyWindow(UiElementProportions proportions)
        {
            WindowStyle = WindowStyle.None;
            AllowsTransparency = true;
            ShowInTaskbar = false;
            ShowActivated = false;
            Topmost = true;
            ResizeMode = ResizeMode.NoResize;
            Background = new SolidColorBrush(Color.FromArgb(0x60, 0xFF, 0xFF, 0xFF));
            Left = proportions.Position.X;
            Top = proportions.Position.Y;
            Width = proportions.Width;
            Height = proportions.Height;
            Content = new ProgressBar
            {
                IsIndeterminate = true,
                Width = 200,
                Height = 8,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center
            };
        }

        /// <summary>
        /// Starts the window's thread, shows the window there and returns it once it is shown.
        /// </summary>
        public static BusyWindow CreateAsync(UiElementProportions proportions)
        {
            BusyWindow window = null;
            Exception failure = null;
            using var shown = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                try
                {
                    window = new BusyWindow(proportions);
                    window.Show();
                }
                catch (Exception e)
                {
                    failure = e;
                    return;
                }
                finally
                {
                    shown.Set();
                }

                Dispatcher.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            shown.Wait();
            if (failure != null)
            {
                throw failure;
            }

            return window;
        }
    }
}
