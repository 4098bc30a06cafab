/*
 * Adds the second switching set point, whose parameter gets the given unit and limits and a title
 * if one is supplied. Optional flags then attach three things: the switch mode parameter with a
 * window state (device value 2), the switch mode parameter with a two-point state (device value
 * 3), and a static teach command bound to the set-point 2 parameter. All of this happens inside
 * AttachParameters, and the class overrides no other attach method.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.SetPoints.Static1Point.SetPoint2;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.O200.DeviceModelAdditions;

public class SetPoint2Addition : DeviceModelAdditionBase
{
    /// <summary>
    /// Every option must be passed explicitly except the title, which defaults to null.
    /// </summary>
    public SetPoint2Addition(double minRange, double maxRange, Unit unit,
        bool hasWindowMode, bool hasTwoPointMode, bool hasStaticTeachSp2Command, string title = null)
    {
        _minRange = minRange;
        _maxRange = maxRange;
        _unit = unit;
        _hasWindowMode = hasWindowMode;
        _hasTwoPointMode = hasTwoPointMode;
        _hasStaticTeachSp2Command = hasStaticTeachSp2Command;
        _title = title;
    }

    public override void AttachParameters()
    {
        var parameter = AttachParameter<Ssc1SetPoint2Parameter>()
            .WithUnit(_unit)
            .WithMinLimit(_minRange)
            .WithMaxLimit(_maxRange);

        if (!_title.IsNullOrEmpty())
            parameter.WithTitle(_title);

        // The two mode flags are checked independently, so with both true the switch mode
        // parameter is attached twice, once for each state.
        if (_hasWindowMode)
            AttachParameter<Ssc1SwitchModeParameter>()
                .WithState(new DeviceState(2, SscSwitchModeParameterBase.States.Window));

        if (_hasTwoPointMode)
            AttachParameter<Ssc1SwitchModeParameter>()
                .WithState(new DeviceState(3, SscSwitchModeParameterBase.States.TwoPoint));

        // The teach command refers to the set-point 2 parameter attached at the start of this
        // method.
        if (_hasStaticTeachSp2Command)
            AttachCommand<StaticTeachSetPoint2Command>()
                .WithDependentParameter<Ssc1SetPoint2Parameter>();
    }

    #region Private fields

    private readonly double _minRange;
    private readonly double _maxRange;
    private readonly bool _hasWindowMode;
    private readonly bool _hasTwoPointMode;
    private readonly bool _hasStaticTeachSp2Command;
    private readonly Unit _unit;
    private readonly string _title;

    #endregion
}
