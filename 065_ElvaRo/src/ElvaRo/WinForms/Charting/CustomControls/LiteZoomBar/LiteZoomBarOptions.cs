namespace ElvaRo.WinForms.Charting.CustomControls.LiteZoomBar
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    /// <summary>
    /// Option bag for the lite zoom bar; every setter raises Changed only when the stored value
    /// actually differs, so repeated assignments of the same value cause no redraw.
    /// </summary>
    public sealed class LiteZoomBarOptions
    {
        private Color _borderColor = Color.FromArgb(102, 204, 255);
        private double _borderThickness = 2.0;
        private bool _showXAxisInSnapshot = true;
        private bool _showYAxisInSnapshot = true;
        private bool _showTitleInSnapshot = true;
        private bool _autoAdjustMarginsInSnapshot = true;

        /// <summary>
        /// Raised after a property changes; handlers run synchronously on the setter's thread, so a
        /// handler that sets another option re-enters NotifyChanged.
        /// </summary>
        public event EventHandler Changed;

        /// <summary>
        /// Color of the selection box around the current view region.
        /// </summary>
        public Color BorderColor
        {
            get => _borderColor;
            set
            {
                if (_borderColor != value)
                {
                    _borderColor = value;
                    NotifyChanged();
                }
            }
        }

        /// <summary>
        /// Thickness (in pixels) of the selection box border drawn around the current view region.
        /// The rectangle represents how much of the series is currently visible.
        /// </summary>
        public double BorderThickness
        {
            get => _borderThickness;
            set
            {
                // Compares with double.Epsilon, which is the smallest positive double, so in
                // practice any difference at all counts as a change; NaN never compares greater,
                // so setting NaN raises nothing.
                if (Math.Abs(_borderThickness - value) > double.Epsilon)
                {
                    _borderThickness = value;
                    NotifyChanged();
                }
            }
        }

        /// <summary>
        /// Include X axis ticks/labels when generating the snapshot.
        /// Turn this off if you want a cleaner mini-map.
        /// </summary>
        public bool ShowXAxisInSnapshot
        {
            get => _showXAxisInSnapshot;
            set
            {
                if (_showXAxisInSnapshot != value)
                {
                    _showXAxisInSnapshot = value;
                    NotifyChanged();
                }
            }
        }

        /// <summary>
        /// Include Y axis ticks/labels when generating the snapshot.
        /// </summary>
        public bool ShowYAxisInSnapshot
        {
            get => _showYAxisInSnapshot;
            set
            {
                if (_showYAxisInSnapshot != value)
                {
                    _showYAxisInSnapshot = value;
                    NotifyChanged();
                }
            }
        }

        /// <summary>
        /// Show chart title in the snapshot image if the source chart has one.
        /// </summary>
        public bool ShowTitleInSnapshot
        {
            get => _showTitleInSnapshot;
            set
            {
                if (_showTitleInSnapshot != value)
                {
                    _showTitleInSnapshot = value;
                    NotifyChanged();
                }
            }
        }

        /// <summary>
        /// Include series legend items in the snapshot (if combined chart has legend).
        /// </summary>
        public bool ShowLegendInSnapshot
        {
            // Backed by a field declared below the property; placement does not matter to C#, the
            // default is still true.
            get => showLegendInSnapshot;
            set
            {
                if (showLegendInSnapshot != value)
                {
                    showLegendInSnapshot = value;
                    NotifyChanged();
                }
            }
        }

        private bool showLegendInSnapshot = true;

        /// <summary>
        /// When true, regenerates the snapshot bitmap immediately after a data/axis change is detected.
        /// When false, marks it dirty and updates on next relevant UI interaction (mouse move/up, etc.).
        /// </summary>
        public bool UpdateBitmapOnApply
        {
            // Only stored and reported here; reading it and acting on it is up to whoever handles
            // Changed.
            get => updateBitmapOnApply;
            set
            {
                if (updateBitmapOnApply != value)
                {
                    updateBitmapOnApply = value;
                    NotifyChanged();
                }
            }
        }
        private bool updateBitmapOnApply = true;

        /// <summary>
        /// Enable/disable automatically adjusting the snapshot margins to compensate for
        /// Y axis tick labels (and to avoid forcing them inside the lite-bar).
        /// </summary>
        public bool AutoAdjustMarginsInSnapshot
        {
            get => _autoAdjustMarginsInSnapshot;
            set
            {
                if (_autoAdjustMarginsInSnapshot != value)
                {
                    _autoAdjustMarginsInSnapshot = value;
                    NotifyChanged();
                }
            }
        }

        /// <summary>
        /// Overrides the camera-view rectangle used for rendering snapshots.
        /// By default, the lite-bar uses the full source chart ViewRectangle with small padding.
        /// You can override that to narrow/adjust the portion of the chart shown in the mini-map.
        /// </summary>
        public void SetViewMarginInSnapShot(double left, double top, double right, double bottom)
        {
            // Each side is truncated toward zero by the int cast, so 2.9 becomes 2 and -0.5
            // becomes 0; values outside the int range do not give a usable margin.
            ViewMarginsInSnapshot = new Padding(
                (int)left,
                (int)top,
                (int)right,
                (int)bottom
            );
        }

        /// <summary>
        /// Convenience overload for SetViewMarginInSnapShot(double left, double top, double right, double bottom);
        /// </summary>
        public void SetViewMarginInSnapShot(double Margin)
        {
            // Applies the same truncated value to all four sides, so 3.7 gives Padding(3) on every
            // edge.
            ViewMarginsInSnapshot = new Padding(
               (int)Margin
               );
        }



        private Padding _viewMarginsInSnapshot = new Padding(0);

        /// <summary>
        /// Padding is a value type, so the inequality check compares all four sides; assigning an
        /// equal padding raises nothing.
        /// </summary>
        public Padding ViewMarginsInSnapshot
        {
            get => _viewMarginsInSnapshot;
            set
            {
                if (_viewMarginsInSnapshot != value)
                {
                    _viewMarginsInSnapshot = value;
                    NotifyChanged();
                }
            }
        }

        private Padding _chartMarginInSnapshot = new Padding(0);

        public Padding ChartMarginInSnapshot
        {
            get => _chartMarginInSnapshot;
            set
            {
                if (_chartMarginInSnapshot != value)
                {
                    _chartMarginInSnapshot = value;
                    NotifyChanged();
                }
            }
        }

        /// <summary>
        /// Same truncation rule as SetViewMarginInSnapShot: fractions are dropped, not rounded.
        /// </summary>
        public void SetChartMarginInSnapShot(double left, double top, double right, double bottom)
        {
            ChartMarginInSnapshot = new Padding(
                (int)left,
                (int)top,
                (int)right,
                (int)bottom
            );
        }

        /// <summary>
        /// Convenience overload for SetChartMarginInSnapShot(double left, double top, double right, double bottom);
        /// </summary>
        public void SetChartMarginInSnapShot(double Margin)
        {
            ChartMarginInSnapshot = new Padding(
                (int)Margin
                );
        }

        private void NotifyChanged()
        {
            // Copies the delegate first so a handler unsubscribing on another thread between the
            // check and the call cannot leave it null.
            var h = Changed;
            if (h != null) h(this, EventArgs.Empty);
        }
    }
}
