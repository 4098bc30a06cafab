// Stands in for the ElvaRo WPF charting library's LanneRen chart control (not served by any
// registry here; a renderer). It holds the XY view with its axes, series and annotations, keeps
// every setting it is given and draws nothing. It holds no rule for a valid deployment key, so
// whatever key it is given a chart reports itself unlicensed and renders no frame.
using System;
using System.Windows.Controls;
using ElvaRo.WPF.Charting.Titles;
using ElvaRo.WPF.Charting.Views.ViewXY;

namespace ElvaRo.WPF.Charting
{
    /// <summary>
    /// Called with each message the chart reports.
    /// </summary>
    public delegate void ChartMessageEventHandler(ChartMessageInfo info);

    /// <summary>
    /// The chart control. A new chart holds one X axis, one Y axis and one legend box, as a chart
    /// placed in a view does.
    /// </summary>
    public class LanneRen : Control, IDisposable
    {
        private static string _deploymentKey;
        private int _updateLevel;
        private bool _isDisposed;

        public LanneRen()
        {
            ViewXY = new ViewXY(this);
        }

        /// <summary>
        /// Occurs when the chart has reported a message.
        /// </summary>
        public event ChartMessageEventHandler ChartMessage;

        /// <summary>
        /// Occurs after each frame. An unlicensed chart renders none, so the stand-in never raises it.
        /// </summary>
        public event EventHandler<AfterRenderingEventArgs> AfterRendering;

        public ViewXY ViewXY { get; }

        public ChartTitle Title { get; } = new ChartTitle();

        public string ChartName { get; set; }

        public ColorTheme ColorTheme { get; set; }

        public Fill ChartBackground { get; set; } = new Fill();

        public ChartRenderOptions ChartRenderOptions { get; } = new ChartRenderOptions();

        public ChartOptions Options { get; } = new ChartOptions();

        /// <summary>
        /// Takes the library's deployment key and keeps it. The stand-in makes no key and passes none:
        /// whatever the key, every chart reports itself unlicensed (through <see cref="ChartMessage"/>)
        /// where it would render a frame, and renders none.
        /// </summary>
        public static void SetDeploymentKey(string key)
        {
            _deploymentKey = key;
        }

        public void BeginUpdate()
        {
            _updateLevel++;
        }

        public void EndUpdate()
        {
            if (_updateLevel == 0)
            {
                return;
            }

            _updateLevel--;
            if (_updateLevel == 0)
            {
                OnAfterRendering();
            }
        }

        public void FullRepaint()
        {
            OnAfterRendering();
        }

        public void Dispose()
        {
            if (_isDisposed)
            {
                return;
            }

            _isDisposed = true;
            ViewXY.Dispose();
        }

        private void OnAfterRendering()
        {
            if (_isDisposed)
            {
                return;
            }

            ChartMessage?.Invoke(new ChartMessageInfo(MessageSeverity.Error, "The chart is unlicensed.", "The deployment key is not valid."));
        }
    }
}
