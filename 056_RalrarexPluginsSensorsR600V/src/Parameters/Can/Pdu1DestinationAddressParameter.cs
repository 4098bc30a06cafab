/*
 * Wraps the long-valued PDU1 destination address for CAN and builds it with a fixed variable id
 * and a matching title, with no unit, factor, states or number format.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.R600V.Parameters.Can;

public class Pdu1DestinationAddressParameter : LongParameterDecoratorBase
{
    public Pdu1DestinationAddressParameter(LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Hides the base builder so that the registration is typed to this class rather than to the
    /// base.
    /// </summary>
    public new static IDeviceParameterBuilder GetBuilder()
    {
        return DeviceParameterBuilders
            .Long<Pdu1DestinationAddressParameter>()
            .WithVariableId("CAN PDU1 destination address")
            .WithTitle("PDU1 destination address");
    }
}
