/*
 * Exposes the data storage lock as a boolean parameter. GetBuilder configures a bool builder for
 * this class, and the constructor wraps the built boolean parameter in the decorator base behind
 * the lock interface.
 */
using System.Diagnostics.CodeAnalysis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Lock
{
    public class DataStorageLockParameter : BooleanParameterDecoratorBase , IDataStorageLockParameter
    {
        public DataStorageLockParameter(BooleanParameter parameter)
            : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The lock state comes from sub-index 2 of V_DeviceAccessLocks. No update interval or
            // unit is set, and the title is the only display text.
            var builder =
                new BoolParameterBuilder<DataStorageLockParameter>()
                    .WithVariableId("V_DeviceAccessLocks").WithSubIndex(2)
                    .WithTitle("Data storage lock")
                ;
            return builder;
        }
    }
}
