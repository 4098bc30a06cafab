// Stands in for the ElvaRo WPF charting library's axis base (not served by any registry here). It
// keeps its range and label settings and draws nothing.
using System;
using System.Windows.Media;
using ElvaRo.WPF.Charting.Views.ViewXY;

namespace ElvaRo.WPF.Charting.Axes
{
    /// <summary>
    /// Asks for the text of a value label; the handler returns it.
    /// </summary>
    public delegate string FormatValueLabelEventHandler(object sender, FormatValueLabelEventArgs e);

    /// <summary>
    /// An axis with a range, a scale and labels.
    /// </summary>
    public abstract class AxisBase : IDisposable
    {
        /// <summary>
        /// Called when the range of the axis has changed.
        /// </summary>
        public delegate void RangeChangedEventHandler(object sender, RangeChangedEventArgs e);

        private double _minimum;
        private double _maximum = 10;

        protected AxisBase(ViewXY owner)
        {
            Owner = owner;
        }

        /// <summary>
        /// Occurs when Minimum or Maximum has taken a new value.
        /// </summary>
        public event RangeChangedEventHandler RangeChanged;

        /// <summary>
        /// Asks the handler for the text of each value label, in place of LabelsNumberFormat.
        /// </summary>
        public event FormatValueLabelEventHandler FormatValueLabel;

        /// <summary>
        /// The view the axis was made for; null for an axis made without one.
        /// </summary>
        public ViewXY Owner { get; }

        public double Minimum
        {
            get => _minimum;
            set => SetRange(value, _maximum);
        }

        public double Maximum
        {
            get => _maximum;
            set => SetRange(_minimum, value);
        }

        public ScaleType ScaleType { get; set; }

        public bool Reversed { get; set; }

        public bool Visible { get; set; } = true;

        public object Tag { get; set; }

        public bool AutoDivSpacing { get; set; } = true;

        public double AutoDivSeparationPercent { get; set; }

        public bool AutoFormatLabels { get; set; } = true;

        public string LabelsNumberFormat { get; set; } = "0.0";

        public WpfFont LabelsFont { get; set; } = new WpfFont();

        public Color LabelsColor { get; set; }

        public bool CustomTicksEnabled { get; set; }

        public CustomAxisTickList CustomTicks { get; set; } = new CustomAxisTickList();

        public GridOptions MajorGrid { get; } = new GridOptions();

        public GridOptions MinorGrid { get; } = new GridOptions();

        /// <summary>
        /// Sets both ends at once; <see cref="RangeChanged"/> is raised when either has changed.
        /// </summary>
        public bool SetRange(double minimum, double maximum)
        {
            if (minimum.Equals(_minimum) && maximum.Equals(_maximum))
            {
                return false;
            }

            _minimum = minimum;
            _maximum = maximum;
            RangeChanged?.Invoke(this, new RangeChangedEventArgs(this, minimum, maximum));
            return true;
        }

        /// <summary>
        /// Takes changed custom ticks into use; the stand-in reads CustomTicks as they are.
        /// </summary>
        public void InvalidateCustomTicks()
        {
        }

        /// <summary>
        /// Holds nothing to release.
        /// </summary>
        public virtual void Dispose()
        {
        }
    }

    /// <summary>
    /// Arguments of <see cref="AxisBase.RangeChanged"/>: the axis and its new range.
    /// </summary>
    public class RangeChangedEventArgs : EventArgs
    {
        public RangeChangedEventArgs(AxisBase axis, double newMin, double newMax)
        {
            Axis = axis;
            NewMin = newMin;
            NewMax = newMax;
        }

        public AxisBase Axis { get; }

        public double NewMin { get; }

        public double NewMax { get; }
    }

    /// <summary>
    /// Arguments of <see cref="AxisBase.FormatValueLabel"/>: the axis and the value to show.
    /// </summary>
    public class FormatValueLabelEventArgs : EventArgs
    {
        public FormatValueLabelEventArgs(AxisBase axis, double value)
        {
            Axis = axis;
            Value = value;
        }

        public AxisBase Axis { get; }

        public double Value { get; }
    }
}
