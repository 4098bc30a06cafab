// Stands in for the ElvaRo WPF charting library's LanneRen chart control (not served by any
// registry here; a renderer). It holds the XY view with its axes, series and annotations, keeps
// every setting it is given and draws nothing. With no deployment key a chart reports itself
// unlicensed and renders no frame.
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
        /// Occurs after each frame: the stand-in draws none, so after the outermost
        /// <see cref="EndUpdate"/> and each <see cref="FullRepaint"/>, where a frame would be drawn,
        /// once a deployment key is set.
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
        /// Takes the library's deployment key. With none, every chart reports itself unlicensed
        /// (through <see cref="ChartMessage"/>) and renders no frame. The stand-in makes no key.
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

            if (string.IsNullOrEmpty(_deploymentKey))
            {
                ChartMessage?.Invoke(new ChartMessageInfo(MessageSeverity.Error, "The chart is unlicensed: no deployment key is set.", null));
                return;
            }

            AfterRendering?.Invoke(this, new AfterRenderingEventArgs());
        }
    }
}
