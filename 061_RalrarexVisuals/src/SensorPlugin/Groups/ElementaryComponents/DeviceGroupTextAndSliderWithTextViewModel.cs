using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

/// <summary>
/// Shows a writable process data signal as text and sets it with a slider between the signal's
/// minimum and maximum: a value set on the slider is written to the device unscaled (value less
/// the offset, divided by the factor).
/// </summary>
public class DeviceGroupTextAndSliderWithTextViewModel(IAnalogUiNumericPdoSignal signal) : DeviceGroupTextAndTextBlockSignalViewModel(signal)
{
    private double _sliderValue;

    public double Minimum => signal.MinValue;

    public double Maximum => signal.MaxValue;

    public double SliderValue
    {
        get => _sliderValue;
        set
        {
            if (Set(ref _sliderValue, value))
            {
                signal.Write((int)Math.Round((value - signal.Offset) / signal.Factor));
            }
        }
    }

    protected override async Task OnActivateAsync(CancellationToken cancellationToken)
    {
        await base.OnActivateAsync(cancellationToken);
        signal.BaseSignalChanged += Signal_BaseSignalChanged;
    }

    protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
    {
        await base.OnDeactivateAsync(close, cancellationToken);
        signal.BaseSignalChanged -= Signal_BaseSignalChanged;
    }

    /// <summary>
    /// Another source (a range chosen by the device function) brings its own minimum and maximum.
    /// </summary>
    private void Signal_BaseSignalChanged(object sender, EventArgs e)
    {
        NotifyOfPropertyChange(nameof(Minimum));
        NotifyOfPropertyChange(nameof(Maximum));
    }
}
