/*
 * Shows a labelled fluid-tank gauge driven by a numeric signal. The constructor loads the tank
 * fill and border geometries and colours from the resource manager, builds a bottom-to-top
 * CustomGaugeViewModel and subscribes to the signal. Each signal then updates both the value text
 * and the gauge fill level. Dispose detaches the handler.
 */
using System;
using System.Windows.Media;
using Ralrarex.Common.Resources;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

public class DeviceGroupTextAndFluidTankGaugeViewModel: Screen, IDisposable
{
    private readonly double _maxRange;
    private readonly double _minRange;
    private readonly INumericSignal _numericSignal;
    private readonly string _unitText;
    private string _valueText;

    public DeviceGroupTextAndFluidTankGaugeViewModel(double minRange, double maxRange, string labelText,
        Unit unit, INumericSignal numericSignal, IResourceManager resourceManager)
    {
        LabelText = labelText;
        _unitText = unit.GetDescription();

        _minRange = minRange;
        _maxRange = maxRange;
        _numericSignal = numericSignal;

        Geometry gaugeGeometry = resourceManager.GetResource<Geometry>("GFluidTankFill");
        Color gaugeFillColor = resourceManager.GetResource<Color>("Color_WebBlueGraph");
        Geometry gaugeBorderGeometry = resourceManager.GetResource<Geometry>("GFluidTankBorder");
        Color gaugeBorderFillColor = resourceManager.GetResource<Color>("Color_LorsavoDarkGray");

        GaugeVm = new CustomGaugeViewModel(gaugeGeometry, gaugeFillColor, gaugeBorderGeometry, gaugeBorderFillColor)
        {
            Direction = CustomGaugeViewModel.GaugeDirection.BottomToTop,
            GaugeFillUpperOffset = 0.1,
            GaugeFillLowerOffset = 0.1
        };
        // The gauge starts at zero fill until the first signal arrives, because no current value
        // is read from the signal here.
        GaugeVm.SetGaugeValue(0);
        
        _numericSignal.Signaled += NumericSignal_Signaled;
    }

    public string LabelText { get; }
    public CustomGaugeViewModel GaugeVm { get; set; }

    public string ValueText
    {
        get => _valueText;
        set => Set(ref _valueText, value);
    }

    /// <summary>
    /// Removes the Signaled subscription, which holds a reference to this view model for as long as
    /// it stays attached.
    /// </summary>
    public void Dispose()
    {
        _numericSignal.Signaled -= NumericSignal_Signaled;
    }

    private void NumericSignal_Signaled(object sender, NumericSignaledEventArgs e)
    {
        // The scaled value is formatted with the SignificantDigits format and 15, then joined to
        // the unit description by a single space.
        ValueText = e.ScaledValue.ToNumberString(NumberFormat.SignificantDigits, 15) + " " + _unitText;
        // Maps the scaled value linearly onto the gauge's fraction of the range, for example min
        // 0, max 200 and value 50 give (50 - 0) / 200 = 0.25.
        GaugeVm.SetGaugeValue((e.ScaledValue - _minRange) / (_maxRange - _minRange));
    }
}
