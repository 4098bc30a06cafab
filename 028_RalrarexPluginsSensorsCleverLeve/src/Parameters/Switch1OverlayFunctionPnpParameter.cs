/*
 * Maps a long-valued device parameter for switch 1's overlay function onto the shared
 * overlay-function base, and supplies the static builder that describes how the parameter is found
 * and shown. Instances are built around a LongParameter that the builder's consumer supplies.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

using System.Collections.Generic;


namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class Switch1OverlayFunctionPnpParameter : OverlayFunctionParameterBase, ISwitch1OverlayFunctionParameter
{
    #region Constructors

    public Switch1OverlayFunctionPnpParameter(LongParameter parameter) : base(parameter)
    {

    }

    #endregion

    #region Methods

    public static IDeviceParameterBuilder GetBuilder()
    {
        // The state list pairs raw values 0, 1 and 3 with the base class's named overlay states. A
        // raw value of 2 has no entry here, so it gets no name from this list. The variable id
        // "Sw1OverlayFunction" uses a different naming style from the sibling parameters.
        return new LongParameterBuilder<Switch1OverlayFunctionPnpParameter>()
            .WithTitle("Overlay Function")
            .WithVariableId("Sw1OverlayFunction")
            .WithOverwritingStates(new List<DeviceState>
            {
                new DeviceState(0, OverlayFunctionParameterBase.States.NoOverlay),
                new DeviceState(1, OverlayFunctionParameterBase.States.High),
                new DeviceState(3, OverlayFunctionParameterBase.States.Float)
            });
    }

    #endregion
}
