using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;


namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mdc
{
    /// <summary>
    /// Unit code of the channel descriptor, at sub-index 3.
    /// </summary>
    public class MdcUnitCodeParameter : LongParameterDecoratorBase, IMdcUnitCodeParameter
    {
        /// <summary>
        /// As the unit providing parameter of the process values, its unit follows the unit code
        /// the device reports.
        /// </summary>
        public MdcUnitCodeParameter(LongParameter parameter) : base(parameter)
        {
            ValueChanged += (_, _) => Unit = ActualUnit;
        }

        /// <summary>
        /// Unit.None is returned when no state flag is active, so callers always get a unit value
        /// and never null.
        /// </summary>
        public Unit ActualUnit => ActualStateFlag?.ToUnit() ?? Unit.None;

        public static IDeviceParameterBuilder GetBuilder() { return new LongParameterBuilder<MdcUnitCodeParameter>().WithVariableId("V_MdcDescriptor").WithSubIndex(3).WithTitle("Unit code"); }
    }
}
