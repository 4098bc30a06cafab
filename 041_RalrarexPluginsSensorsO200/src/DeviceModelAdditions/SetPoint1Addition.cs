/*
 * Adds the first switching set point. AttachParameters attaches the set-point parameter with its
 * limits and unit, an optional title and an optional teach point offset parameter. AttachCommands
 * optionally attaches a static teach command that depends on that set-point parameter. Three
 * constructors serve different callers, and only the first sets a minimum or a title; the others
 * leave the minimum at 0 and the title null.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.O200.DeviceModelAdditions;

public class SetPoint1Addition : DeviceModelAdditionBase
{
    public SetPoint1Addition(double minRange, double maxRange, bool hasTeachPointOffset, Unit unit = Unit.None, string title = null, bool hasStaticTeachCommand = true)
    {
        _minRange = minRange;
        _maxRange = maxRange;
        _hasTeachPointOffset = hasTeachPointOffset;
        _unit = unit;
        _title = title;
        _hasStaticTeachCommand = hasStaticTeachCommand;
    }

    /// <summary>
    /// Here the minimum stays 0 and the title null, so AttachParameters limits the parameter to 0
    /// through maxRange and skips WithTitle.
    /// </summary>
    public SetPoint1Addition(double maxRange, Unit unit = Unit.None, bool hasTeachPointOffset = false, bool hasStaticTeachCommand = true)
    {
        _maxRange = maxRange;
        _unit = unit;
        _hasTeachPointOffset = hasTeachPointOffset;
        _hasStaticTeachCommand = hasStaticTeachCommand;
    }

    /// <summary>
    /// The unit is not set here, so the field initializer leaves it at Unit.None.
    /// </summary>
    public SetPoint1Addition(double maxRange, bool hasTeachPointOffset, bool hasStaticTeachCommand = true)
    {
        _maxRange = maxRange;
        _hasTeachPointOffset = hasTeachPointOffset;
        _hasStaticTeachCommand = hasStaticTeachCommand;
    }

    #region Implementation of IDeviceModelPart

    public override void AttachParameters()
    {
        var parameter = AttachParameter<Ssc1SetPoint1Parameter>()
            .WithMinLimit(_minRange)
            .WithMaxLimit(_maxRange)
            .WithUnit(_unit);

        // A null or empty title skips WithTitle entirely.
        if (!_title.IsNullOrEmpty())
            parameter.WithTitle(_title);

        if (_hasTeachPointOffset)
            AttachParameter<TeachPointOffsetParameter>();
    }

    public override void AttachCommands()
    {
        // The command is tied to the set-point parameter attached in AttachParameters.
        if (_hasStaticTeachCommand)
            AttachCommand<StaticTeachSetPoint1Command>()
                .WithDependentParameter<Ssc1SetPoint1Parameter>();
    }

    #endregion

    #region Private fields

    private readonly double _minRange;
    private readonly double _maxRange;
    private readonly bool _hasTeachPointOffset;
    private readonly bool _hasStaticTeachCommand;
    private readonly Unit _unit = Unit.None;
    private readonly string _title;

    #endregion
}
