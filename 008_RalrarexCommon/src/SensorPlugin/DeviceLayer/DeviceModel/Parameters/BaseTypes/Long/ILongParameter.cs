/*
 * Declares the contract for a parameter holding a signed 64-bit integer, combining numeric
 * parameter behaviour with providers of offset, unit, number format, factor and range, plus device
 * states.
 */
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using System.Collections.Generic;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long
{
    public interface ILongParameter : INumericParameter, IDeviceParameter, IHaveOffsetProvidingParameter, IHaveUnitProvidingParameter, IHaveNumberFormatProvidingParameter, IHaveFactorProvidingParameter, IHaveRangeProvidingParameter, IParameterWithDeviceStates
    {
        long Value { get; set; }
        /// <summary>
        /// Getter only, but List&lt;T&gt; still lets holders add or remove items through the
        /// returned list.
        /// </summary>
        List<SingleValueBase> ValueItems { get; }
    }
}
