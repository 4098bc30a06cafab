/*
 * Builds the measurement mode parameter from four variant flags given to the constructor.
 * AttachParameters overwrites the parameter's states with standard at 0, then appends each mode
 * whose flag is set. Modes are appended in eco, edge, smart threshold, noisy order, each at its
 * own fixed value.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Plugins.Sensors.O200.DeviceModelAdditions;

/// <summary>
/// Adds the measurement mode: standard (0), and the modes a variant offers besides it, numbered in
/// the order of the arguments (eco 1, edge 2, smart threshold 3, noisy 4).
/// </summary>
public class MeasurementModeAddition : DeviceModelAdditionBase
{
    public MeasurementModeAddition(bool eco, bool edge, bool smartThreshold, bool noisy)
    {
        _eco = eco;
        _edge = edge;
        _smartThreshold = smartThreshold;
        _noisy = noisy;
    }

    public override void AttachParameters()
    {
        // Standard is always present; the flags below can only add states after it.
        var parameter = AttachParameter<MeasurementModeParameter>()
            .WithOverwritingStates(new List<DeviceState> { new(0, MeasurementModeParameter.States.Standard) });

        // Values do not close up when a mode is absent: eco and noisy alone give the states 0, 1
        // and 4. A device value of 2 or 3 then matches no state of this parameter.
        if (_eco)
            parameter.WithState(new DeviceState(1, MeasurementModeParameter.States.Eco));
        if (_edge)
            parameter.WithState(new DeviceState(2, MeasurementModeParameter.States.Edge));
        if (_smartThreshold)
            parameter.WithState(new DeviceState(3, MeasurementModeParameter.States.SmartThreshold));
        if (_noisy)
            parameter.WithState(new DeviceState(4, MeasurementModeParameter.States.Noisy));
    }

    #region Private fields

    /// <summary>
    /// Set only by the constructor and read only in AttachParameters.
    /// </summary>
    private readonly bool _eco;
    private readonly bool _edge;
    private readonly bool _smartThreshold;
    private readonly bool _noisy;

    #endregion
}
