using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.LinearGauge;

/// <summary>
/// Interaction logic for LinearGaugeIndicator.xaml
/// </summary>
public partial class LinearGaugeIndicator
{
    /// <summary>
    ///  Font size of the indicator value.
    /// </summary>
    public static readonly DependencyProperty LabelFontSizeProperty = DependencyProperty.Register("LabelFontSize", typeof(double), typeof(LinearGaugeIndicator), new PropertyMetadata(12.0));

    /// <summary>
    ///  Gauge thickness in pixels.
    /// </summary>
    public static readonly DependencyProperty GaugeThicknessProperty = DependencyProperty.Register("GaugeThickness", typeof(double), typeof(LinearGaugeIndicator), new PropertyMetadata(40.0, OnControlParameterChanged));

    /// <summary>
    ///  Range thickness factor relatively to GaugeThickness.
    /// </summary>
    public static readonly DependencyProperty RangeThicknessFactorProperty =
        DependencyProperty.Register("RangeThicknessFactor", typeof(double), typeof(LinearGaugeIndicator), new PropertyMetadata(1.0, OnControlParameterChanged));

    /// <summary>
    ///  Segment borders thickness in pixels.
    /// </summary>
    public static readonly DependencyProperty StrokeThicknessProperty =
        DependencyProperty.Register("StrokeThickness", typeof(double), typeof(LinearGaugeIndicator), new PropertyMetadata(2.0));

    /// <summary>
    ///  Range thickness in pixels.
    /// </summary>
    public static readonly DependencyProperty RangeThicknessProperty = DependencyProperty.Register("RangeThickness", typeof(double), typeof(LinearGaugeIndicator), new PropertyMetadata(0.0));

    /// <summary>
    /// Offset of the range positions.
    /// </summary>
    public static readonly DependencyProperty RangeOffsetProperty = DependencyProperty.Register("RangeOffset", typeof(double), typeof(LinearGaugeIndicator), new PropertyMetadata(0.0));

    /// <summary>
    ///  Zero position marker arrow offset.
    /// </summary>
    public static readonly DependencyProperty ZeroPositionMarkerArrowOffsetProperty =
        DependencyProperty.Register("ZeroPositionMarkerArrowOffset", typeof(double), typeof(LinearGaugeIndicator), new PropertyMetadata(0.0));

    /// <summary>
    ///  Zero position marker label offset.
    /// </summary>
    public static readonly DependencyProperty ZeroPositionMarkerLabelOffsetProperty =
        DependencyProperty.Register("ZeroPositionMarkerLabelOffset", typeof(double), typeof(LinearGaugeIndicator), new PropertyMetadata(0.0));

    /// <summary>
    /// Constructor.
    /// </summary>
    public LinearGaugeIndicator()
    {
        this.InitializeComponent();

        this.UpdateRangeParameters();

        // Marker offsets depend on the view model's range settings, so they are recomputed
        // whenever the DataContext is replaced.
        this.DataContextChanged += this.LinearGaugeIndicator_DataContextChanged;
    }

    #region Public properties

    /// <summary>
    /// Font size of value.
    /// </summary>
    public double LabelFontSize
    {
        get => (double)this.GetValue(LabelFontSizeProperty);
        set => this.SetValue(LabelFontSizeProperty, value);
    }

    /// <summary>
    /// Gauge thickness in pixels.
    /// </summary>
    public double GaugeThickness
    {
        get => (double)this.GetValue(GaugeThicknessProperty);
        set => this.SetValue(GaugeThicknessProperty, value);
    }

    /// <summary>
    /// Range thickness factor relatively to GaugeThickness.
    /// </summary>
    public double RangeThicknessFactor
    {
        get => (double)this.GetValue(RangeThicknessFactorProperty);
        set => this.SetValue(RangeThicknessFactorProperty, value);
    }

    /// <summary>
    /// Segment borders thickness in pixels.
    /// </summary>
    public double StrokeThickness
    {
        get => (double)this.GetValue(StrokeThicknessProperty);
        set => this.SetValue(StrokeThicknessProperty, value);
    }

    /// <summary>
    /// Range thickness in pixels.
    /// </summary>
    public double RangeThickness
    {
        get => (double)this.GetValue(RangeThicknessProperty);
        // This value is derived in UpdateRangeParameters from the gauge thickness and factor.
        private set => this.SetValue(RangeThicknessProperty, value);
    }

    /// <summary>
    /// Offset of the range positions.
    /// </summary>
    public double RangeOffset
    {
        get => (double)this.GetValue(RangeOffsetProperty);
        // This value is derived in UpdateRangeParameters and is always negative for positive
        // thicknesses.
        private set => this.SetValue(RangeOffsetProperty, value);
    }

    /// <summary>
    /// Zero position marker arrow offset property.
    /// </summary>
    public double ZeroPositionMarkerArrowOffset
    {
        get => (double)this.GetValue(ZeroPositionMarkerArrowOffsetProperty);
        set => this.SetValue(ZeroPositionMarkerArrowOffsetProperty, value);
    }

    /// <summary>
    ///  Zero position marker label offset.
    /// </summary>
    public double ZeroPositionMarkerLabelOffset
    {
        get => (double)this.GetValue(ZeroPositionMarkerLabelOffsetProperty);
        set => this.SetValue(ZeroPositionMarkerLabelOffsetProperty, value);
    }

    #endregion

    /// <summary>
    /// Updates zero position marker offsets.
    /// </summary>
    private void UpdateZeroPositionMarkerOffset()
    {
        // Until a LinearGaugeIndicatorViewModel is attached, the offsets keep their current
        // values. DataContextChanged recomputes them once one arrives.
        if (this.DataContext is not LinearGaugeIndicatorViewModel vm)
        {
            return;
        }

        if (vm.Configuration.RangeConfiguration.RangesAreActive)
        {
            // With ranges active, the arrow sits one range thickness beyond the band. For example,
            // gauge 40 with factor 1 gives -60 - 40 = -100.
            this.ZeroPositionMarkerArrowOffset = this.RangeOffset - this.RangeThickness;
            // The label sits a further 30% of the gauge thickness out from the arrow, so gauge 40
            // gives -100 - 12 = -112.
            this.ZeroPositionMarkerLabelOffset = this.RangeOffset - this.RangeThickness - (this.GaugeThickness * 0.3);
        }
        else
        {
            // Without ranges, both offsets depend only on the gauge thickness. Gauge 40 gives an
            // arrow at -20 and a label at -32.
            this.ZeroPositionMarkerArrowOffset = -(this.GaugeThickness * 0.5);
            this.ZeroPositionMarkerLabelOffset = -(this.GaugeThickness * 0.8);
        }
    }

    private void LinearGaugeIndicator_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        // Detaches from the previous range configuration so its changes stop moving this control's
        // markers.
        if (e.OldValue is LinearGaugeIndicatorViewModel viewModel)
        {
            if (viewModel.Configuration?.RangeConfiguration != null)
            {
                viewModel.Configuration.RangeConfiguration.PropertyChanged -= this.RangeConfiguration_PropertyChanged;
            }
        }

        // Without a range configuration, nothing is subscribed and the marker offsets are left
        // unchanged.
        if (e.NewValue is not LinearGaugeIndicatorViewModel newViewModel || newViewModel.Configuration?.RangeConfiguration == null)
        {
            return;
        }

        newViewModel.Configuration.RangeConfiguration.PropertyChanged += this.RangeConfiguration_PropertyChanged;

        this.UpdateZeroPositionMarkerOffset();
    }

    private void RangeConfiguration_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Only the active flag decides which marker formula applies, so other property changes are
        // ignored.
        if (e.PropertyName == nameof(Indicators.Shared.RangeConfigurationViewModel.RangesAreActive))
        {
            this.UpdateZeroPositionMarkerOffset();
        }
    }

    private void UpdateRangeParameters()
    {
        this.RangeThickness = this.GaugeThickness * this.RangeThicknessFactor;
        // The band starts outside the gauge's half thickness. Gauge 40 with factor 1 gives
        // thickness 40 and offset -(20 + 40) = -60.
        this.RangeOffset = -((this.GaugeThickness / 2) + this.RangeThickness);

        // Markers are computed after the band because the active-range formulas read RangeOffset
        // and RangeThickness.
        this.UpdateZeroPositionMarkerOffset();
    }

    /// <summary>
    /// Only GaugeThickness and RangeThicknessFactor register this callback. WPF does not invoke it
    /// for metadata defaults, so the constructor computes RangeThickness and RangeOffset from them.
    /// </summary>
    private static void OnControlParameterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not LinearGaugeIndicator control)
        {
            return;
        }

        control.UpdateRangeParameters();
    }
}
