/*
 * Backs a circular gauge control with dependency properties and keeps a set of derived geometry
 * values in step with a few input sizes. Geometry inputs such as GaugeThickness,
 * RangeThicknessFactor and StrokeThickness share one change callback that calls
 * UpdateCalculatedParameters. That method recomputes range thickness, offsets, tickmark ends and
 * border margins, and exposes them as dependency properties. Separately, a SizeChanged handler on
 * the ArcScale element adjusts the scale's bottom margin in wide layout mode. The constructor
 * loads the markup before touching ArcScale, and computes the derived values once because
 * callbacks don't fire for default values.
 */
using System.Windows;
using System.Windows.Controls;

using DevExpress.Xpf.Gauges;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.CircularGauge;

public partial class CircularGaugeIndicator {
    public CircularGaugeIndicator()
    {
        InitializeComponent();

        // Change callbacks fire only when a value changes. Without this call, the derived values
        // would keep their 0.0 and empty-Thickness defaults until some input was set. With all
        // defaults this yields RangeThickness 40, RangeOffset -20 and GaugeOffset -80.
        UpdateCalculatedParameters();

        // ArcScale is created by InitializeComponent, so the handler can only be attached after
        // it.
        ArcScale.SizeChanged += ArcScale_SizeChanged;
    }

    /// <summary>
    /// Registered without a change callback, so changing it doesn't recompute the geometry.
    /// </summary>
    public double LabelFontSize
    {
        get => (double) GetValue(LabelFontSizeProperty);
        set => SetValue(LabelFontSizeProperty, value);
    }
    public double GaugeThickness
    {
        get => (double) GetValue(GaugeThicknessProperty);
        set => SetValue(GaugeThicknessProperty, value);
    }
    public double StartAngle
    {
        get => (double) GetValue(StartAngleProperty);
        set => SetValue(StartAngleProperty, value);
    }
    public double EndAngle
    {
        get => (double) GetValue(EndAngleProperty);
        set => SetValue(EndAngleProperty, value);
    }
    public double StrokeThickness
    {
        get => (double) GetValue(StrokeThicknessProperty);
        set => SetValue(StrokeThicknessProperty, value);
    }
    public double RangeThicknessFactor
    {
        get => (double) GetValue(RangeThicknessFactorProperty);
        set => SetValue(RangeThicknessFactorProperty, value);
    }
    /// <summary>
    /// This and the derived values up to GaugeOffset have private setters and are written only by
    /// UpdateCalculatedParameters.
    /// </summary>
    public double RangeThickness
    {
        get => (double) GetValue(RangeThicknessProperty);
        private set => SetValue(RangeThicknessProperty, value);
    }
    public double RangeOffset
    {
        get => (double) GetValue(RangeOffsetProperty);
        private set => SetValue(RangeOffsetProperty, value);
    }
    public double TickmarkX1
    {
        get => (double) GetValue(TickmarkX1Property);
        private set => SetValue(TickmarkX1Property, value);
    }
    public double TickmarkX2
    {
        get => (double) GetValue(TickmarkX2Property);
        private set => SetValue(TickmarkX2Property, value);
    }
    public double GaugeOffset
    {
        get => (double) GetValue(GaugeOffsetProperty);
        private set => SetValue(GaugeOffsetProperty, value);
    }
    /// <summary>
    /// Publicly settable, but UpdateCalculatedParameters overwrites it whenever a geometry input
    /// changes. A value set directly lasts only until the next recompute; the same holds for
    /// InnerBorderMargin.
    /// </summary>
    public Thickness OuterBorderMargin
    {
        get => (Thickness) GetValue(OuterBorderMarginProperty);
        set => SetValue(OuterBorderMarginProperty, value);
    }
    public Thickness InnerBorderMargin
    {
        get => (Thickness) GetValue(InnerBorderMarginProperty);
        set => SetValue(InnerBorderMarginProperty, value);
    }
    /// <summary>
    /// Written only by ArcScale_SizeChanged.
    /// </summary>
    public Thickness ArcScaleMargin
    {
        get => (Thickness) GetValue(ArcScaleMarginProperty);
        private set => SetValue(ArcScaleMarginProperty, value);
    }

    /// <summary>
    /// Reacts to height changes only. A switch of ArcScale.LayoutMode on its own leaves the margin
    /// as it was until the height next changes.
    /// </summary>
    private void ArcScale_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        if (!e.HeightChanged)
        {
            return;
        }

        if (ArcScale.LayoutMode == ArcScaleLayoutMode.Wide)
        {
            // The negative bottom margin lets the scale extend below its slot by 1/6.75 of its
            // actual height. For example, an actual height of 270 gives a bottom margin of -40.
            ArcScaleMargin = new Thickness(0.0, 0.0, 0.0, -ArcScale.ActualHeight / 6.75);
        }
        else
        {
            // Any other layout mode clears the adjustment left from an earlier wide layout.
            ArcScaleMargin = new Thickness(0.0);
        }
    }

    /// <summary>
    /// Reads only GaugeThickness, RangeThicknessFactor and StrokeThickness and rewrites every
    /// derived value from them in one pass.
    /// </summary>
    private void UpdateCalculatedParameters()
    {
        // With the defaults 40 and 1.0 this gives 40; a factor of 0.5 would give 20.
        RangeThickness = GaugeThickness * RangeThicknessFactor;
        // Half the range thickness, negated: -20 for the defaults.
        RangeOffset = -RangeThickness / 2.0;
        // Defaults: -20 - (20 + 40) = -80.
        GaugeOffset = RangeOffset - (GaugeThickness / 2.0 + RangeThickness);

        // The two tickmark ends sit half a gauge thickness either side of zero, both shifted down
        // by half the stroke. With defaults 40 and 2 they are -21 and 19.
        TickmarkX1 = -(GaugeThickness / 2.0 + StrokeThickness / 2.0);
        TickmarkX2 = GaugeThickness / 2.0 - StrokeThickness / 2.0;

        // RangeThickness - RangeOffset equals 1.5 × RangeThickness, here 40 + 20 = 60 on every
        // side.
        OuterBorderMargin = new Thickness(RangeThickness - RangeOffset);
        // Adds the gauge band and removes half a stroke: 60 + 40 - 1 = 99 with the defaults.
        InnerBorderMargin = new Thickness(RangeThickness - RangeOffset + GaugeThickness -
                                          StrokeThickness / 2.0);
    }

    /// <summary>
    /// Shared change callback for the geometry inputs; it ignores any sender that isn't a
    /// CircularGaugeIndicator.
    /// </summary>
    private static void OnGeometryParameterChanged(DependencyObject d,
                                                   DependencyPropertyChangedEventArgs e)
    {
        if (d is not CircularGaugeIndicator indicator)
        {
            return;
        }

        indicator.UpdateCalculatedParameters();
    }

    /// <summary>
    /// Label text size defaults to 12.
    /// </summary>
    public static readonly DependencyProperty LabelFontSizeProperty =
        DependencyProperty.Register(nameof(LabelFontSize), typeof(double),
                                    typeof(CircularGaugeIndicator),
                                    new PropertyMetadata(12.0));

    /// <summary>
    /// Each geometry input from here through RangeThicknessFactor registers
    /// OnGeometryParameterChanged.
    /// </summary>
    public static readonly DependencyProperty GaugeThicknessProperty =
        DependencyProperty.Register(nameof(GaugeThickness), typeof(double),
                                    typeof(CircularGaugeIndicator),
                                    new PropertyMetadata(40.0, OnGeometryParameterChanged));

    /// <summary>
    /// The default start and end angles, 140 and 400, span 260.
    /// </summary>
    public static readonly DependencyProperty StartAngleProperty =
        DependencyProperty.Register(nameof(StartAngle), typeof(double),
                                    typeof(CircularGaugeIndicator),
                                    new PropertyMetadata(140.0, OnGeometryParameterChanged));

    public static readonly DependencyProperty EndAngleProperty =
        DependencyProperty.Register(nameof(EndAngle), typeof(double),
                                    typeof(CircularGaugeIndicator),
                                    new PropertyMetadata(400.0, OnGeometryParameterChanged));

    public static readonly DependencyProperty StrokeThicknessProperty =
        DependencyProperty.Register(nameof(StrokeThickness), typeof(double),
                                    typeof(CircularGaugeIndicator),
                                    new PropertyMetadata(2.0, OnGeometryParameterChanged));

    /// <summary>
    /// The default factor 1.0 makes the range band as thick as the gauge band.
    /// </summary>
    public static readonly DependencyProperty RangeThicknessFactorProperty =
        DependencyProperty.Register(nameof(RangeThicknessFactor), typeof(double),
                                    typeof(CircularGaugeIndicator),
                                    new PropertyMetadata(1.0, OnGeometryParameterChanged));

    /// <summary>
    /// The derived properties are registered without a callback, so writes from
    /// UpdateCalculatedParameters don't trigger another recompute.
    /// </summary>
    public static readonly DependencyProperty RangeThicknessProperty =
        DependencyProperty.Register(nameof(RangeThickness), typeof(double),
                                    typeof(CircularGaugeIndicator),
                                    new PropertyMetadata(0.0));

    public static readonly DependencyProperty TickmarkX1Property =
        DependencyProperty.Register(nameof(TickmarkX1), typeof(double),
                                    typeof(CircularGaugeIndicator),
                                    new PropertyMetadata(0.0));

    public static readonly DependencyProperty TickmarkX2Property =
        DependencyProperty.Register(nameof(TickmarkX2), typeof(double),
                                    typeof(CircularGaugeIndicator),
                                    new PropertyMetadata(0.0));

    public static readonly DependencyProperty RangeOffsetProperty =
        DependencyProperty.Register(nameof(RangeOffset), typeof(double),
                                    typeof(CircularGaugeIndicator),
                                    new PropertyMetadata(0.0));

    public static readonly DependencyProperty GaugeOffsetProperty =
        DependencyProperty.Register(nameof(GaugeOffset), typeof(double),
                                    typeof(CircularGaugeIndicator),
                                    new PropertyMetadata(0.0));

    /// <summary>
    /// Stays an empty Thickness until the scale's height first changes.
    /// </summary>
    public static readonly DependencyProperty ArcScaleMarginProperty =
        DependencyProperty.Register(nameof(ArcScaleMargin), typeof(Thickness),
                                    typeof(CircularGaugeIndicator),
                                    new PropertyMetadata(new Thickness()));

    /// <summary>
    /// Both border margins start empty and get real values from the constructor's first recompute.
    /// </summary>
    public static readonly DependencyProperty OuterBorderMarginProperty =
        DependencyProperty.Register(nameof(OuterBorderMargin), typeof(Thickness),
                                    typeof(CircularGaugeIndicator),
                                    new PropertyMetadata(new Thickness()));

    public static readonly DependencyProperty InnerBorderMarginProperty =
        DependencyProperty.Register(nameof(InnerBorderMargin), typeof(Thickness),
                                    typeof(CircularGaugeIndicator),
                                    new PropertyMetadata(new Thickness()));
}
