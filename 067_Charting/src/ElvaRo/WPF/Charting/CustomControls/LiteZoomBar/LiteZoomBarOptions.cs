/*
 * Holds the lite zoom bar's settings: border color and thickness, which chart parts (axes, title,
 * legend) appear in the snapshot, snapshot margins, blurring and bitmap refresh on apply. It
 * raises Changed whenever a setter stores a value that differs from the current one. Every
 * property follows the same steps: compare, store, then call BlazorNotifyChanged, so assigning an
 * equal value raises no event. The SetViewMarginInSnapShot and SetChartMarginInSnapShot overloads
 * build a Thickness and assign it through the property setters, so they notify the same way.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
namespace ElvaRo.WPF.Charting.CustomControls.LiteZoomBar
{
    public sealed class LiteZoomBarOptions
    {
		
        /// <summary>
        /// Raised with EventArgs.Empty and no detail of which property changed, so subscribers must
        /// read the current values from the sender.
        /// </summary>
        public event EventHandler Changed;
		
        public Color BorderColor
        {
            get => _BorderColor; 

            set
            {
                if (_BorderColor != value)
                {
                    _BorderColor = value;
                    BlazorNotifyChanged();
                }
            }
        }
		
        public double BorderThickness
        {
            get => _BorderThickness;
            set
            {
                // Uses a double.Epsilon tolerance instead of !=; if NaN is assigned, the
                // comparison is false, so NaN is never stored and never notifies.
                if (Math.Abs(_BorderThickness - value) > double.Epsilon)
                {
                    _BorderThickness = value;
                    BlazorNotifyChanged();
                }
            }
        }
        public bool ShowXAxisInSnapshot
        {
            get => _AddXaxis;
            set
            {
                if (_AddXaxis != value)
                {
                    _AddXaxis = value;
                    BlazorNotifyChanged();
                }
            }
        }
		
        public bool ShowYAxisInSnapshot
        {
            get => _AddYaxis;
            set
            {
                if (_AddYaxis != value)
                {
                    _AddYaxis = value;
                    BlazorNotifyChanged();
                }
            }
        }
		
        public bool ShowTitleInSnapshot
        {
            get => _AddTitle;
            set
            {
                if (_AddTitle != value)
                {
                    _AddTitle = value;
                    BlazorNotifyChanged();
                }
            }
        }
        
        public bool ShowLegendInSnapshot
        {
            get => _AddLegend;
            set
            {
                if (_AddLegend != value)
                {
                    _AddLegend = value;
                    BlazorNotifyChanged();
                }
            }
        }

        public bool UpdateBitmapOnApply
        {
            get => _UpdateBitmapOnApply;
            set
            {
                if (_UpdateBitmapOnApply != value)
                {
                    _UpdateBitmapOnApply = value;
                    BlazorNotifyChanged();
                }
            }
        }

        public bool AutoAdjustMarginsInSnapshot
        {
            get => isAutoAdjustMarginsInSnapshot;
            set
            {
                if (isAutoAdjustMarginsInSnapshot != value)
                {
                    isAutoAdjustMarginsInSnapshot = value;
                    BlazorNotifyChanged();
                }
            }
        }
        public void SetViewMarginInSnapShot(double left, double top, double right, double bottom)
        {
            // Each value is cast to int, which truncates toward zero, so (3.9, 0, -1.5, 0) is
            // stored as 3, 0, -1, 0; the property setter then notifies only if the truncated
            // margins differ from the stored ones.
            ViewMarginsInSnapshot = new Thickness((int)left,(int)top,(int)right,(int)bottom);
        }
        public void SetViewMarginInSnapShot(double Margin)
        {
            // Uniform margin: the value is truncated to int and applied to all four sides, e.g.
            // 2.7 gives 2 on each side.
            ViewMarginsInSnapshot = new Thickness((int)Margin);
        }


        public Thickness ViewMarginsInSnapshot
        {
            get => _ViewMarginsInSnapshot;
            set
            {
                // Thickness compares all four sides by value, so only a change to at least one
                // side notifies.
                if (_ViewMarginsInSnapshot != value)
                {
                    _ViewMarginsInSnapshot = value;
                    BlazorNotifyChanged();
                }
            }
        }
        public Thickness ChartMarginInSnapshot
        {
            get => _ChartMarginInSnapshot;
            set
            {
                if (_ChartMarginInSnapshot != value)
                {
                    _ChartMarginInSnapshot = value;
                    BlazorNotifyChanged();
                }
            }
        }

        public void SetChartMarginInSnapShot(double left, double top, double right, double bottom)
        {
            // Same truncation as the view-margin overloads: fractional parts are dropped before
            // the Thickness is built.
            ChartMarginInSnapshot = new Thickness((int)left, (int)top, (int)right, (int)bottom);
        }
        public void SetChartMarginInSnapShot(double Margin)
        {
            ChartMarginInSnapshot = new Thickness((int)Margin);
        }

        public bool EnableBlurring
        {
            get => useBlurring;
            set
            {
                if (useBlurring != value)
                {
                    useBlurring = value;
                    BlazorNotifyChanged();
                }
            }
        }

        /// <summary>
        /// Defaults: opaque light-blue border 2 units thick, axes and title shown in the snapshot,
        /// legend hidden, margin auto-adjust on, zero margins, no bitmap update on apply, blurring
        /// off.
        /// </summary>
        Color _BorderColor = Color.FromArgb(255, 102, 204, 255);
        double _BorderThickness = 2;
        bool _AddXaxis = true;
        bool _AddYaxis = true;
        bool _AddTitle = true;
        bool _AddLegend = false;
        bool isAutoAdjustMarginsInSnapshot = true;
        Thickness _ViewMarginsInSnapshot = new Thickness(0);
        Thickness _ChartMarginInSnapshot = new Thickness(0);
        bool _UpdateBitmapOnApply = false;
        bool useBlurring;
        
        /// <summary>
        /// Null-conditional invoke, so a change with no subscribers does nothing; handlers run
        /// synchronously inside the setter that made the change.
        /// </summary>
        void BlazorNotifyChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

}
